/*
 * XAML-backed view whose constructor only loads its build-time-compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughItemPage : ContentView
    {
        public WalkthroughItemPage()
        {
            // Without this call the view's XAML-declared elements are never created.
            this.InitializeComponent();
        }
    }
}
