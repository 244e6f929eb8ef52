/*
 * Shows a popup with title and message text and an SVG icon chosen from a numeric type code, where
 * 1 to 4 pick their own icons and anything else falls back to the error icon. The page can be
 * built from arguments, or with no arguments from static properties that callers set beforehand
 * and that stay shared across instances. The content fades in after the opening animation and
 * fades out before closing. Tapping the frame or calling Close pops the most recent popup from the
 * Rg.Plugins.Popup navigation stack.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json.Linq;
using carnetdigital.Models;
using carnetdigital.Popup;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;

namespace carnetdigital.Popup
{   
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopupSystemMessagge : PopupPage
	{
        /// <summary>
        /// Static settings read only by the parameterless constructor, so assign them before
        /// creating the page.
        /// </summary>
        public static int TipoMensaje { get; set; }
        public static string mensaje { get; set; }
        public static string Titulo { get; set; }
        public PopupSystemMessagge ()
		{
			InitializeComponent ();
            // The static mensaje text goes into the title label, and lblMensaje is not set here.
            lblTitulo.Text = mensaje;
            // With TipoMensaje never assigned it stays 0 and so falls to the default error icon.
            switch (TipoMensaje) { 

                case 1: //Informacion correcta

                    svgTipoMensaje.Source = "valido.svg";
                    break;
                case 2: //Error
                    svgTipoMensaje.Source = "error.svg";
                    break;
                case 3: //Informacion general
                    svgTipoMensaje.Source = "info.svg";
                    break;
                case 4: //Sin red
                    svgTipoMensaje.Source = "Nowifi2.svg";
                    break;
                default: // No se puede definir que error es tenemos
                    svgTipoMensaje.Source = "error.svg";
                    break;                
            }
        }

        /// <summary>
        /// Uses only its arguments; the TipoMensaje parameter shadows the static property of the
        /// same name.
        /// </summary>
        public PopupSystemMessagge(int TipoMensaje, string titulo, string mensaje)
        {
            InitializeComponent();
            lblTitulo.Text = titulo;
            lblMensaje.Text = mensaje;
            switch (TipoMensaje) { 
                case 1: //Informacion correcta
                    svgTipoMensaje.Source = "valido.svg";
                    break;
                case 2: //Error
                    svgTipoMensaje.Source = "error.svg";
                    break;
                case 3: //Informacion general
                    svgTipoMensaje.Source = "info.svg";
                    break;
                case 4: //Sin red
                    svgTipoMensaje.Source = "Nowifi2.svg";
                    break;
                default: // No se puede definir que error es tenemos
                    svgTipoMensaje.Source = "error.svg";
                    break;            
            }
        }
        private void ClosePage()
        {
            // The returned task is not awaited, so the caller continues before the popup is gone.
            PopupNavigation.Instance.PopAsync();
        }

        protected override async Task OnAppearingAnimationEndAsync()
        {
            // Paired with the fade to 0 on disappearing, over the same 250 ms.
            await Content.FadeTo(1, 250);
        }

        protected override async Task OnDisappearingAnimationBeginAsync()
        {
            await Content.FadeTo(0, 250);
        }

        #region callbacks
        public void Close()
        {
            ClosePage();
        }
        #endregion

        private void Frame_Tapped(object sender, EventArgs e)
        {
            // Same effect as Close, popping the most recently pushed popup.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
