/*
 * A page that is expected to be shown modally: its back button pops it off the modal stack, and
 * its scroll handler slides a header label in and colors it once the in-page title is nearly
 * scrolled out, then hides the label again near the top.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminosYCondiciones : ContentPage
    {
        public TerminosYCondiciones()
        {
            InitializeComponent();
        }
        async void OnBackButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // The header title appears once the large in-page title (tituloPagina) has scrolled up to
            // within 15 units of being fully hidden.
            double finalPosition = this.tituloPagina.Height - 15;
            // For example, a title 60 tall shows the header past ScrollY 45 and hides it below 5;
            // between those values nothing changes, so the header keeps its last state.
            if (e.ScrollY > finalPosition)
            {
                labelHeader.TextColor = Color.FromHex("#242421");
                await labelHeader.TranslateTo(0, -1, 200, Easing.SinOut);
            }
            else if (e.ScrollY < 5)
            {
                // The label slides up before its color is cleared, so it is already off position
                // when it turns transparent.
                await labelHeader.TranslateTo(0, -50, 200, Easing.SinIn);
                labelHeader.TextColor = Color.Transparent;
            }

        }
    }
}
