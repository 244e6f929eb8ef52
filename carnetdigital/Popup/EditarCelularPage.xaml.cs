/*
 * Runs a two-step popup for changing the user's mobile number. In step one the user picks a
 * country and types a number; the page generates a six-digit code, sends it by SMS through
 * Utilidades.EnviarSms, and switches to step two. In step two six single-digit entries collect the
 * code, and focus moves between them as digits are typed or erased. When the joined digits equal
 * the stored token, the number is saved through InformacionPersonal and passed back to the profile
 * page. Country data moves through static members of InfoEditarPerfil, which also receives a
 * reference to this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using carnetdigital.Models;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Svg;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarCelularPage : PopupPage
    {
        private string _logoUrl;
        /// <summary>
        /// Bindable URL for the flag image; assigning the same string again raises no change
        /// notification.
        /// </summary>
        public string LogoUrl
        {
            get => _logoUrl;
            set
            {
                if (string.Equals(_logoUrl, value, StringComparison.Ordinal))
                    return;

                _logoUrl = value;
                OnPropertyChanged(nameof(LogoUrl));
            }
        }

        /// <summary>
        /// token keeps only the most recently sent code, so after a resend only the newest code is
        /// accepted. The order of entries defines the digit sequence that focus and read-only
        /// handling step through. celular holds the trimmed number from step one and is reused for
        /// resends and for saving.
        /// </summary>
        private string token; private List<Entry> entries = new List<Entry>(); private string celular = ""; private bool isBackdropTapEnabled = true; private uint duration = 100; private double lastPanY; INavigation navigation = Application.Current.MainPage.Navigation;
        public EditarCelularPage()
        {
            InitializeComponent();
            // Added in on-screen order, so index 0 is the first digit and index 5 the last.
            entries.Add(entry1);
            entries.Add(entry2);
            entries.Add(entry3);
            entries.Add(entry4);
            entries.Add(entry5);
            entries.Add(entry6);
            // Publishes this instance through InfoEditarPerfil so other code can reach it.
            InfoEditarPerfil.EditarCelularPage = this;
            LogoUrl = "https://files.campus.example/scripts/flag-icon-css-master/flags/4x3/co.svg";
            this.tituloPaso.Text = "Paso 1 de 2";

        }

        /// <summary>
        /// Lets the user drag the bottom sheet down to dismiss it. Each update moves the toolbar to
        /// follow the finger over duration (100 ms).
        /// </summary>
        public async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    isBackdropTapEnabled = false;
                    lastPanY = e.TotalY;
                    if (e.TotalY > 0)
                    {
                        await BottomToolbar.TranslateTo(0, e.TotalY, duration);
                    }
                    break;
                case GestureStatus.Running:
                    lastPanY = e.TotalY;
                    // Once the drag passes 75 units, the sheet slides to 260 and the top popup is
                    // closed. The stack is checked first so PopAsync is never called on an empty
                    // stack.
                    if (lastPanY > 75)
                    {
                        await BottomToolbar.TranslateTo(0, 260, duration, Easing.SinIn);
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                    }
                    else
                        await BottomToolbar.TranslateTo(0, e.TotalY, duration, Easing.SinIn);
                    break;
            }
        }

        public async void btnCancelar_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Splits InfoEditarPerfil.text at the first ")". The left part is the label shown and the
        /// rest names the flag file. For "X (+1) ab" the label is "X (+1)" and the file is
        /// "ab.svg". Without ")" IndexOf returns -1, so the label is empty and the whole text
        /// becomes the file name.
        /// </summary>
        public void ActualizarBandera()
        {
            string nuevoElemento = InfoEditarPerfil.text;
            int indice = nuevoElemento.IndexOf(")");
            string parteEspaniol = nuevoElemento.Substring(0, indice + 1).Trim();
            string parteIngles = nuevoElemento.Substring(indice + 1).Trim();
            string url = "https://files.campus.example/scripts/flag-icon-css-master/flags/4x3/" + parteIngles + ".svg";
            // The leading spaces leave room for the flag image drawn over the start of the label.
            this.pais.Text = "             " + parteEspaniol;
            imgbandera.Source = SvgImageSource.FromSvgUri(url, 21, 16, default(Color));
        }

        private void btnSiguiente_Clicked(object sender, EventArgs e)
        {
            // When no country was chosen, these defaults are stored back into the shared state, so
            // later steps see them too.
            if (InfoEditarPerfil.id == null)
            {
                InfoEditarPerfil.id = "46";
            }
            if (InfoEditarPerfil.text == null)
            {
                InfoEditarPerfil.text = "Colombia (+57)";
            }
            if(String.IsNullOrEmpty(this.txtcelular.Text) == false)
            {
                string valor = this.txtcelular.Text.Trim();
                celular = valor;
            }
            else
            {
                celular = "";
            }
            if (celular == "")
            {
                Utilidades.SystemMessagge(2, "Tómate tu tiempo", "Para poder enviar el código de verificacion escribe tu número de celular");
                return;
            }
            // isValidPhone only checks the length, so any 10-character string passes.
            if (isValidPhone(celular))
            {
                token = GenerarToken();
                try
                {
                    // Success requires the response's "estado" to be true. A null response or a
                    // missing key counts as failure, because the null-conditional chain yields
                    // null and null is not equal to true.
                    if (Utilidades.EnviarSms(celular, $"Instituto Alfa Informa:\n\nSu codigo de confirmacion es {token}\n\nSi usted no ha solicitado esta acción, por favor ignore este mensaje")?["estado"]?.Value<bool>() != true)
                        throw new Exception("No pudimos enviar el código, intentalo mas tarde 😅");
                    Utilidades.SystemMessagge(1, "Código enviado", "Revisa las últimas notificaciones del dispositivo y copia el código de verificación.");
                }
                catch (Exception ex)
                {
                    Utilidades.SystemMessagge(2, ex.Message);
                    return;
                }
                // The view moves to step two only after the send succeeds; the catch returns first
                // on any failure.
                this.boxViewContainer.IsVisible = false;
                this.boxViewContainer2.IsVisible = true;
                this.gridPaso1.IsVisible = false;
                this.gridPaso2.IsVisible = true;
                this.tituloPaso.Text = "Paso 2 de 2";
            }
            else
            {
                Utilidades.SystemMessagge(2, "Tómate tu tiempo", "Para poder enviar el código de verificacion escribe un número de celular válido");
            }
        }
        public bool isValidPhone(string celular)
        {
            if (celular.Length == 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws a uniform 32-bit value from the cryptographic generator and maps it into
        /// 100000..999999, so the code always has six digits. For example, 1,234,567 % 900000 =
        /// 334567, and adding 100000 gives 434567.
        /// </summary>
        private static string GenerarToken()
        {
            byte[] bytes = new byte[4];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return (100000 + (BitConverter.ToUInt32(bytes, 0) % 900000)).ToString();
        }

        /// <summary>
        /// Resends to the number stored in step one with a fresh code. This replaces token, so any
        /// code sent earlier stops matching.
        /// </summary>
        private void btnNuevoCodigo_Clicked(object sender, EventArgs e)
        {
            try
            {
                token = GenerarToken();
                if (Utilidades.EnviarSms(celular, "Hemos recibido una solicitud para registrar/actualizar el número de celular de su perfil en el Instituto Alfa.\n Si usted no ha solicitado esta acción, por favor ignore este mensaje. \nCodigo de confirmación:" + token)?["estado"]?.Value<bool>() != true)
                    throw new Exception("No pudimos enviar el código, intentalo mas tarde 😅");
                Utilidades.SystemMessagge(1, "Nuevo código enviado", "Revisa las últimas notificaciones del dispositivo y copia el código de verificación.");
            }
            catch (Exception ex)
            {
                Utilidades.SystemMessagge(2, ex.Message);
            }
        }

        private async void btnConfirmar_Clicked(object sender, EventArgs e)
        {
            string personaid = Login.Personaid;
            string nombreCompleto = CarouselCarnets.usuarionombre;
            // Takes the part of usuarionombre before the first '@'. If the value has no '@',
            // IndexOf returns -1 and Substring throws.
            string usuariocorreo = nombreCompleto.Substring(0, nombreCompleto.IndexOf('@'));
            // Concatenates the six entries in order. Empty or null boxes add nothing, so a partly
            // filled code can't equal a six-digit token.
            if (this.entry1.Text + this.entry2.Text + this.entry3.Text + this.entry4.Text + this.entry5.Text + this.entry6.Text == token)
            {
                // The arguments are the person id, the number, the selected country id, and the
                // user part of the e-mail. The rest are fixed flags passed as-is.
                InformacionPersonal.CrearActualizarTelefono(personaid.ToString(), celular, InfoEditarPerfil.id, "1", usuariocorreo, "1");

                InfoEditarPerfil.PerfilPage.actualizarCelular(celular);

                cerrar();

                Utilidades.SystemMessagge(1, "Código correcto", "Su número de celular ha sido validado y actualizado correctamente.");
            }
            else
            {
                // The wrong-code path waits briefly, and ActualizarColoresBordes waits again
                // before turning all six frames red.
                await Task.Delay(200);
                ActualizarColoresBordes();
                Utilidades.SystemMessagge(2, "Código incorrecto", "El código que ingresó no coincide con el último código enviado, por favor verifique sus ultimos sms entrantes.");
            }
        }

        private async void ActualizarColores()
        {
            await Task.Delay(200);
            this.paso1.BackgroundColor = Color.LightGray;
            this.paso2.BackgroundColor = Color.FromHex("01A63E");
        }

        private async void ActualizarColoresBordes()
        {
            await Task.Delay(200);
            this.frameentry1.BorderColor = Color.Red;
            this.frameentry2.BorderColor = Color.Red;
            this.frameentry3.BorderColor = Color.Red;
            this.frameentry4.BorderColor = Color.Red;
            this.frameentry5.BorderColor = Color.Red;
            this.frameentry6.BorderColor = Color.Red;
        }

        /// <summary>
        /// The pop isn't awaited, so the success message in btnConfirmar_Clicked is shown while the
        /// popup is closing.
        /// </summary>
        private void cerrar()
        {
            PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Shows a loading popup and waits one second on a background thread. It then returns to
        /// the UI thread, which is required for popup navigation, to remove the loader and open the
        /// country list. The cached paisespage is reused once its radio buttons exist; otherwise a
        /// new Paises page is built.
        /// </summary>
        private async void OnEditPaisTapped(object sender, EventArgs e)
        {
            LoadingPopup loadingpopup = new LoadingPopup();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingpopup);

            await Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(1000);
                Device.BeginInvokeOnMainThread(() => {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                    if (InfoEditarPerfil.yaSeGeneraronRadioButtons)
                    {
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(InfoEditarPerfil.paisespage);
                    }
                    else
                    {
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.Paises());
                    }
                });
            });

        }

        /// <summary>
        /// Highlights the focused box's frame, which is assumed to be the entry's PancakeView
        /// parent. It locks the neighbouring boxes so digits can't be typed out of order.
        /// OnTextChanged unlocks the next box once the current one is full.
        /// </summary>
        private void FocusEventUsername(object sender, FocusEventArgs e)
        {
            Entry entryCelular = sender as Entry;
            PancakeView frameEntryCelular = ((PancakeView)entryCelular.Parent);
            frameEntryCelular.BorderColor = Color.FromHex("#EDB804");
            // The last box shows green while it holds a digit, marking a complete code, and the
            // focus colour while empty.
            if(entryCelular.AutomationId == "entry6")
            {
                if (String.IsNullOrWhiteSpace(entryCelular.Text))
                {
                    this.frameentry6.BorderColor = Color.FromHex("#EDB804");
                }
                else
                {
                    this.frameentry6.BorderColor = Color.FromHex("#01A63E");
                }
            }
            // IndexOf assumes the sender is one of the six code entries. The first and last boxes
            // have only one neighbour to lock.
            if (entryCelular.AutomationId != null)
            {
                int index = entries.IndexOf(entryCelular);
                if(index == 0)
                {
                    entries[index + 1].IsReadOnly = true;
                }
                else if(index == entries.Count - 1)
                {
                    entries[index - 1].IsReadOnly = true;
                }
                else
                {
                    Entry entrynumero1 = entries[index - 1];
                    Entry entrynumero2 = entries[index + 1];
                    entrynumero1.IsReadOnly = true;
                    entrynumero2.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// On leaving a box it shows green, except the last box when it is empty, which returns to
        /// the neutral grey.
        /// </summary>
        private void UnfocusEventUsername(object sender, FocusEventArgs e)
        {
            Entry entryCelular = sender as Entry;
            PancakeView frameEntryCelular = entryCelular.Parent as PancakeView;
            if (entryCelular.AutomationId == "entry6" && String.IsNullOrWhiteSpace(entryCelular.Text))
            {
                this.frameentry6.BorderColor = Color.FromHex("#DBDBDB");
            }
            else
            {
                frameEntryCelular.BorderColor = Color.FromHex("#01A63E");
            }
        }

        /// <summary>
        /// Keeps each code box numeric and drives automatic focus movement. Non-digits are stripped
        /// before any other check.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entryNumero = sender as Entry;
            Regex rgx = new Regex("[^0-9]+");
            entryNumero.Text = rgx.Replace(entryNumero.Text, "");
            if (entryNumero.AutomationId == "entry1" && String.IsNullOrWhiteSpace(entryNumero.Text)){
                return;
            }
            // Filling the last box turns all six frames green, and clearing it turns them all
            // grey.
            if (entryNumero.AutomationId == "entry6" && !String.IsNullOrWhiteSpace(entryNumero.Text))
            {
                this.frameentry1.BorderColor = Color.FromHex("#01A63E");
                this.frameentry2.BorderColor = Color.FromHex("#01A63E");
                this.frameentry3.BorderColor = Color.FromHex("#01A63E");
                this.frameentry4.BorderColor = Color.FromHex("#01A63E");
                this.frameentry5.BorderColor = Color.FromHex("#01A63E");
                this.frameentry6.BorderColor = Color.FromHex("#01A63E");
            }
            else if (entryNumero.AutomationId == "entry6" && String.IsNullOrWhiteSpace(entryNumero.Text))
            {
                this.frameentry1.BorderColor = Color.FromHex("#DBDBDB");
                this.frameentry2.BorderColor = Color.FromHex("#DBDBDB");
                this.frameentry3.BorderColor = Color.FromHex("#DBDBDB");
                this.frameentry4.BorderColor = Color.FromHex("#DBDBDB");
                this.frameentry5.BorderColor = Color.FromHex("#DBDBDB");
                this.frameentry6.BorderColor = Color.FromHex("#DBDBDB");

            }
            // Stops here when the box ends up empty without text having been deleted, for example
            // after a pasted non-digit was stripped.
            if (String.IsNullOrWhiteSpace(entryNumero.Text) && (e.OldTextValue ?? "").Length <= e.NewTextValue.Length){
                return;
            }
            // A full box (reaching MaxLength) unlocks the next box, and focus moves there only if
            // the text parses as a number.
            if (entryNumero.Text.Length >= entryNumero.MaxLength)
            {
                int index = entries.IndexOf(entryNumero);

                if (index < entries.Count - 1)
                {
                    Entry entrynext = entries[index + 1];
                    entrynext.IsReadOnly = false;
                    if (int.TryParse(entryNumero.Text, out _))
                    {
                        entrynext.Focus();
                    }
                }
            }
            else if(entryNumero.Text.Length == 0 || e.OldTextValue.Length > e.NewTextValue.Length && e.OldTextValue.EndsWith(""))
            {
                int index = entries.IndexOf(entryNumero);
                if (index > 0 || e.OldTextValue.Length > 0)
                {
                    Entry entryprevious = entries[index - 1];
                    entryprevious.IsReadOnly = false;
                    entryprevious.Focus();
                }
            }
        }
    }
}
