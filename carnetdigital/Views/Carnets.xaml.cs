/*
 * A content view whose whole layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Carnets : ContentView
    {
        public Carnets()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
