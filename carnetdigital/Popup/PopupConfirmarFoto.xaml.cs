/*
 * Previews a photo in a popup page so it can be confirmed, loading the image either from a path in
 * shared profile-edit state or from a stream the caller passes in. The content fades in and out
 * around the popup's own animations. Cancel and Close both pop the topmost popup from the popup
 * navigation stack.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupConfirmarFoto : PopupPage
    {
        public static int TipoMensaje { get; set; }
        public static string mensaje { get; set; }
        public static string Titulo { get; set; }

        public PopupConfirmarFoto()
        {
            InitializeComponent();
            // The shared rotation flag is read only here, so changing it later does not affect an
            // open popup.
            if (Models.InfoEditarPerfil.rotarFoto)
            {
                // Animates a 90-degree turn, added to the current rotation, over 250 ms.
                imgFile.RelRotateTo(90, 250);
            }
            else
            {
                imgFile.RotationX = 0;
            }

            imgFile.Source = Models.InfoEditarPerfil.rutaFotoSeleccionada;
        }

        public PopupConfirmarFoto(Stream obj)
        {
            InitializeComponent();
            try
            {
                // The stream is read when the image loads, not here, so the caller must keep it
                // open until then.
                imgFile.Source = ImageSource.FromStream(() => obj);
            }
            catch (Exception e)
            {
                Utilidades.SystemMessagge(2, e.Message);
            }
        }

        #region Close Page
        private void ClosePage()
        {
            PopupNavigation.Instance.PopAsync(true);
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            // Fades the content to full opacity over 250 ms after the appearing animation ends.
            return Content.FadeTo(1, 250);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            // Fades the content out before the disappearing animation starts.
            return Content.FadeTo(0, 250);
        }
        public void Close()
        {
            ClosePage();
        }
        #endregion Close Popup

        private void Frame_Tapped(object sender, EventArgs e)
        {
        }

        private void btnConfirmar_Clicked(object sender, EventArgs e)
        {
        }

        public async void btnCancelar_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
