/*
 * Shows a modal page whose back button pops it, while scrolling reveals a header label once the
 * view passes the title and hides it again near the top.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoliticasPage : ContentPage
    {
        
        public PoliticasPage()
        {
            InitializeComponent();
        }

        async void OnBackButtonClicked(object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        async void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // With a title 60 units tall, the header appears after scrolling past 45.
            double finalPosition = tituloPagina.Height - 15;
            if (e.ScrollY > finalPosition)
            {
                labelHeader.TextColor = Color.FromHex("#242421");
                await labelHeader.TranslateTo(0, -1, 200, Easing.SinOut);
            }
            else if (e.ScrollY < 5)
            {
                // Between 5 and the threshold, neither branch runs, so the header keeps its last
                // state.
                await labelHeader.TranslateTo(0, -50, 200, Easing.SinIn);
                labelHeader.TextColor = Color.Transparent;
            }
        } 
	}
}
