/*
 * Confirmation popup for sending a suggestion. Confirming submits the suggestion type and text
 * held in static members of SugerenciasPage, closes the popup and then calls that page's message;
 * going back only closes it. Content fades in and out over 250 ms.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using carnetdigital.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmacionSugerencia : PopupPage
    {
        public ConfirmacionSugerencia()
        {     
            InitializeComponent();
        }
       
        void ClosePage()
        {
            PopupNavigation.Instance.PopAsync();
        }

        protected override async Task OnAppearingAnimationEndAsync()
        {
            await Content.FadeTo(1, 250);
        }

        protected override async Task OnDisappearingAnimationBeginAsync()
        {
            await Content.FadeTo(0, 250);
        }

        public void Close()
        {       
                ClosePage();
        }
       
        public void VolverSugerencia_Clicked(object sender, EventArgs e)
        {
            Close();
        }

        public void EnviarSugerencia_Clicked(object sender, EventArgs e)
        {
            // Both values are read from SugerenciasPage statics, so they must be set before this
            // button is tapped.
            Sugerencia.CrearSugerencia(SugerenciasPage.TipoSugerenciaId, SugerenciasPage.SugerenciaTexto);
            Close();
            SugerenciasPage.MensajeModal();
        }
    }
}
