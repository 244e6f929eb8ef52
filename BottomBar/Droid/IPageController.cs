using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace BottomBar.Droid
{
    /// <summary>
    /// Exposes the layout and lifecycle members of a page hosted in the bottom bar.
    /// </summary>
    public interface IPageController
    {
        /// <summary>
        /// Gets or sets the container used for layout.
        /// </summary>
        Rectangle ContainerArea { get; set; }

        /// <summary>
        /// Gets or sets whether this page should ignore the container area.
        /// </summary>
        bool IgnoresContainerArea { get; set; }

        /// <summary>
        /// Gets the internal children.
        /// </summary>
        ObservableCollection<Element> InternalChildren { get; }

        /// <summary>
        /// Sends an appearing event.
        /// </summary>
        void SendAppearing();

        /// <summary>
        /// Sends a disappearing event.
        /// </summary>
        void SendDisappearing();
    }
}
