/*
 * Builds a collapsible section: tapping the header shows or hides the inner frame and flips the
 * icon to match. Text and ContainerContent pass straight through to the XAML label and frame, and
 * raise a change notification only when the value really changes.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Frame = Xamarin.Forms.Frame;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrameView : ContentView
    {
        /// <summary>
        /// Shared by every FrameView, and reset to zero each time one is constructed.
        /// </summary>
        public static int contadora { get; set; }
        public FrameView()
        {
            contadora = 0;
            InitializeComponent();
            // Must follow InitializeComponent, since frame and lblName exist only after it runs.
            frame.HeightRequest = lblName.Height;
        }
        public string Text
        {
            get => lblName.Text;
            set
            {
                // Ordinal comparison, so case differences still count as a change.
                if (string.Equals(Text, value, StringComparison.Ordinal))
                {
                    return;
                }
                lblName.Text = value;
                OnPropertyChanged();
            }
        }

        public View ContainerContent
        {
            get => ContentFrame.Content;
            set
            {
                if (Equals(ContainerContent, value))
                {
                    return;
                }

                ContentFrame.Content = value;
                OnPropertyChanged();
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            ContentFrame.IsVisible= !ContentFrame.IsVisible;
            // 0 degrees when expanded, 180 when collapsed.
            lblIcon.Rotation = ContentFrame.IsVisible ? 0 : 180;
        }
    }
}
