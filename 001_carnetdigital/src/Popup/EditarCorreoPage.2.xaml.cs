using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarCorreoPage : PopupPage
    {
        /// <summary>
        /// The dialog opens on step one, since gridPaso2 starts hidden in the XAML.
        /// </summary>
        public EditarCorreoPage()
        {
            // Builds the XAML tree; named fields such as correo, entry1 or gridPaso2 stay null
            // until this returns.
            InitializeComponent();
        }
    }
}
