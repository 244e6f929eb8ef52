/*
 * Handles the about page's interactions: scroll events slide a compact header label in or out, two
 * switches recolor themselves when toggled, and a back button closes the page by popping the modal
 * stack. The two constructors differ only in whether they show the navigation bar or store a
 * previous page name.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using carnetdigital.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcercaDe : ContentPage
    {

        /// <summary>
        /// Set only by the one-argument constructor; it stays null when the parameterless one is
        /// used.
        /// </summary>
        string _previousPageName;
        async void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // tituloPagina is the large in-page "Acerca de" title; once it has scrolled out of view (its
            // height minus 15), the compact header takes over.
            double calc = this.tituloPagina.Height - 15;
            // Example: a 60-unit title gives a 45 threshold; between 5 and 45 neither branch runs,
            // so the header keeps its current state.
            if (e.ScrollY > calc)
            {
                labelHeader.TextColor = Color.FromHex("#242421");
                await labelHeader.TranslateTo(0, -1, 200, Easing.SinOut);
            }
            else
                  if(e.ScrollY < 5){
                // Slides the header 50 units up before making its text transparent, so it is out
                // of view when it disappears.
                await labelHeader.TranslateTo(0, -50, 200, Easing.SinIn);
                labelHeader.TextColor = Color.Transparent;
            }
        }

        public AcercaDe()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);
        }

        public AcercaDe(string previousPageName)
        {
            InitializeComponent();

            _previousPageName = previousPageName;
        }

        void MySwitch_Toggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            if (e.Value == true) // Switch is On.
            {
                switch1.OnColor = Color.FromHex("#A6B5D2");
                switch1.ThumbColor = Color.FromHex("#6680B4");
            }
            else // Switch is OFF.
            {
                switch1.OnColor = Color.FromHex("#EEEEEE");
                switch1.ThumbColor = Color.FromHex("#CBCBCB");
            }
        }

        void MySwitch_Toggled2(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            if (e.Value == true) // Switch is On.
            {
                switch2.OnColor = Color.FromHex("#A6B5D2");
                switch2.ThumbColor = Color.FromHex("#6680B4");
            }
            else // Switch is OFF.
            {
                switch2.OnColor = Color.FromHex("#EEEEEE");
                switch2.ThumbColor = Color.FromHex("#CBCBCB");
            }
        }

        async void OnBackButtonClicked(System.Object sender, System.EventArgs e)
        {
            // Pops the modal stack, so the page is expected to have been shown modally.
            await Navigation.PopModalAsync();
        }

    }
}
