/*
 * Handles the start page's buttons: one pushes a popup over the page, and the other switches the
 * app's main tabbed page to its second tab.
 */
using carnetdigital.Popup;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace carnetdigital.Views
{
    public partial class InicioPage : ContentPage
    {
        public async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PopupBoxview());
        }

        private void botonFIjarDesfijar_Clicked(object sender, EventArgs e)
        {
            // Assumes MainPage is a TabbedPage with at least two children; otherwise the cast or
            // index throws.
            TabbedPage paginaPrincipal = (TabbedPage)Application.Current.MainPage;
            paginaPrincipal.CurrentPage = paginaPrincipal.Children[1];
        }
    }
}
