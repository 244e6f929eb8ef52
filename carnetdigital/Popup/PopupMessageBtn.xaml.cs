/*
 * Shows a popup with a title, a message, an icon chosen by message type and one styled button;
 * clicking the button closes the popup and then the top modal page.
 */
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupMessageBtn 
    {
        public PopupMessageBtn(int TipoMensaje,string titulo, string mensaje, string textBtn, string textColorBtn, string ColorBtn, Page page)
        {
            InitializeComponent();
            lblTitulo.Text = titulo;
            lblMensaje.Text = mensaje;
            btnFunction.Text = textBtn;
            // Both button colors are parsed from hex strings that the caller passes in.
            btnFunction.BackgroundColor = Color.FromHex(ColorBtn);
            btnFunction.TextColor = Color.FromHex(textColorBtn);
            btnFunction.IsVisible = true;
            var currPage = Application.Current.MainPage;
            // Type 1 shows valido.svg, 2 shows error.svg, 3 shows info.svg and 4 shows
            // Nowifi2.svg.
            switch (TipoMensaje)
            {
                case 1:
                    svgTipoMensaje.Source = "valido.svg";
                    break;
                case 2:
                    svgTipoMensaje.Source = "error.svg";
                    break;
                case 3:
                    svgTipoMensaje.Source = "info.svg";
                    break;
                case 4:
                    svgTipoMensaje.Source = "Nowifi2.svg";
                    break;
                // Any other type, such as 0 or 5, shows the error icon.
                default:
                    svgTipoMensaje.Source = "error.svg";
                    break;
            }



            // The popup is removed from the Rg popup stack first, and then the top page on the
            // modal stack is popped.
            btnFunction.Clicked += (object sender, EventArgs args) =>
            {
                PopupNavigation.Instance.PopAsync();
                Navigation.PopModalAsync();
            };
        }
    }
}
