/*
 * Lets the user pick a new profile photo in a popup, either from an image file or from a camera
 * capture. Both paths open the result as a stream, store an ImageSource and a rotate flag on the
 * static InfoEditarPerfil holder, then push PopupConfirmarFoto on top of this popup. The
 * constructor also registers this instance there as seleccionarFoto. Dragging BottomToolbar moves
 * it with the finger, and a long enough downward drag dismisses the popup, as the cancel button
 * does.
 */
using carnetdigital.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarFoto : PopupPage
    {
        #region Propiedades

        /// <summary>
        /// The setter returns early on an ordinal match, so a PropertyChanged event is raised only
        /// when the text actually changes.
        /// </summary>
        public string LogoUrl
        {
            get { return _logoUrl; }
            set
            {
                if (string.Equals(_logoUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                _logoUrl = value;
                OnPropertyChanged("LogoUrl");
            }
        }
        public string LogoUrl2
        {
            get { return _logoUrl2; }
            set
            {
                if (string.Equals(_logoUrl2, value, StringComparison.Ordinal))
                {
                    return;
                }

                _logoUrl2 = value;
                OnPropertyChanged("LogoUrl2");
            }
        }

        #endregion

        #region Eventos

        public async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:

                    isBackdropTapEnabled = false;

                    lastPanY = e.TotalY;

                    // A drag that starts upward leaves the toolbar where it is until Running
                    // events arrive.
                    if (e.TotalY > 0)
                    {
                        await BottomToolbar.TranslateTo(0, e.TotalY, duration);
                    }

                    break;

                case GestureStatus.Running:

                    // A drag more than 75 units down slides the sheet 260 units away and closes the
                    // popup.
                    lastPanY = e.TotalY;
                    if (lastPanY > 75)
                    {

                        await BottomToolbar.TranslateTo(0, 260, duration, Easing.SinIn);

                        // Running events can keep arriving past 75 after the sheet has slid away,
                        // so the pop only runs while the popup stack still has an entry.
                        if (PopupNavigation.Instance.PopupStack.Any())
                            await PopupNavigation.Instance.PopAsync(true);

                    }
                    else
                    {

                        // Below the threshold the toolbar follows TotalY, including negative
                        // values from upward drags.
                        await BottomToolbar.TranslateTo(0, e.TotalY, duration, Easing.SinIn);

                    }

                    break;
            }
        }
        public async void btnCancelar_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
        private async void cerrar()
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Gallery path: a cancelled pick returns null and clears rutaFotoSeleccionada, so no
        /// earlier selection is left in place.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            var result = await FilePicker.PickAsync(new PickOptions
            {
                FileTypes = FilePickerFileType.Images,
                PickerTitle = "Pick an Image"
            });

            if (result != null)
            {
                var stream = await result.OpenReadAsync();
                // The stream is opened once and captured, so every call of the factory returns
                // that same stream instance.
                InfoEditarPerfil.rutaFotoSeleccionada = ImageSource.FromStream(() => stream);
                // Picked files get rotarFoto false, while camera captures below set it true.
                InfoEditarPerfil.rotarFoto = false;
                await PopupNavigation.Instance.PushAsync(new PopupConfirmarFoto(), true);
            }
            else
                InfoEditarPerfil.rutaFotoSeleccionada = null;

        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Any exception from the capture, the stream opening or the push is caught and its
            // message shown through Utilidades.SystemMessagge with code 2.
            try
            {
                var result = await MediaPicker.CapturePhotoAsync();
                if (result != null)
                {
                    var stream = await result.OpenReadAsync();
                    InfoEditarPerfil.rutaFotoSeleccionada = ImageSource.FromStream(() => stream);
                    InfoEditarPerfil.rotarFoto = true;
                    await PopupNavigation.Instance.PushAsync(new PopupConfirmarFoto(), true);
                }
            }
            catch (Exception ex)
            {
                Utilidades.SystemMessagge(2, ex.Message);
            }
        }

        #endregion

        #region Variables

        string _logoUrl;
        string _logoUrl2;

        private bool isBackdropTapEnabled = true;
        private double lastPanY;
        /// <summary>
        /// Length in milliseconds of every toolbar TranslateTo animation.
        /// </summary>
        private uint duration = 100;

        #endregion

        #region Constructor

        public EditarFoto()
        {
            InitializeComponent();
            // Stores this popup on InfoEditarPerfil, where other code can reach it.
            InfoEditarPerfil.seleccionarFoto = this;
            LogoUrl = "https://www.svgrepo.com/show/287361/gallery.svg";
            LogoUrl2 = "https://www.svgrepo.com/show/507557/camera.svg";
        }

        #endregion

    }
}
