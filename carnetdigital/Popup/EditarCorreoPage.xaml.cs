/*
 * A popup changes the user's email in two steps. In step 1 it checks the typed address, makes a
 * six-digit code with a cryptographic random generator and mails it through
 * Utilidades.EnviarCorreo. In step 2 it reads the code one digit per box across six entries and
 * compares it with the stored token before saving the address. The token and email fields carry
 * state from btnSiguiente_Clicked to the resend and confirm handlers, and a resend overwrites
 * token so only the latest code matches. The focus and text handlers lock neighbouring boxes and
 * move focus so digits fill in order, and a downward drag on BottomToolbar closes the popup.
 */
using static carnetdigital.Models.InfoEditarPerfil;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarCorreoPage : PopupPage
    {
        /// <summary>
        /// The position in this list is the digit's position in the code; the focus and text
        /// handlers use IndexOf on it to find the neighbouring boxes.
        /// </summary>
        List<Entry> entries = new List<Entry>();
        /// <summary>
        /// Holds 0 until step 1 sends a code, and is replaced on every send or resend.
        /// </summary>
        int token;
        /// <summary>
        /// The trimmed address from step 1, reused by the resend and by the final save.
        /// </summary>
        string email="";
        bool isBackdropTapEnabled = true;
        /// <summary>
        /// Milliseconds for each TranslateTo animation of the toolbar.
        /// </summary>
        uint duration = 100;
        /// <summary>
        /// Completed decides on this offset, remembered from the last Running update, rather than
        /// on its own event arguments.
        /// </summary>
        double lastPanY;
        public EditarCorreoPage()
        {
            InitializeComponent();
            // The add order must match the digit order: entry1 is index 0 and entry6 is index 5.
            entries.Add((Entry)entry1);
            entries.Add((Entry)entry2);
            entries.Add((Entry)entry3);
            entries.Add((Entry)entry4);
            entries.Add((Entry)entry5);
            entries.Add((Entry)entry6);

            tituloPaso.Text = "Paso 1 de 2";
           
        }

        /// <summary>
        /// Running follows the finger only downward (positive TotalY). On Completed, a drag beyond
        /// 75 units slides the toolbar to 260 and pops the popup. For example, a drag of 100 closes
        /// it, while a drag of 40 animates to the Completed TotalY and leaves the popup open.
        /// </summary>
        public async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case Xamarin.Forms.GestureStatus.Running:
                    isBackdropTapEnabled = false;
                    lastPanY = e.TotalY;
                    if (e.TotalY > 0)
                    {
                        await BottomToolbar.TranslateTo(0, e.TotalY, duration);
                    }
                    break;
                case Xamarin.Forms.GestureStatus.Completed:
                    if (lastPanY > 75)
                    {
                        await BottomToolbar.TranslateTo(0, 260, duration, Easing.SinIn);

                        // Pops only when something remains on the popup stack.
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync();
                        }
                    }
                    else
                    {
                        await BottomToolbar.TranslateTo(0, e.TotalY, duration, Easing.SinIn);
                    }
                    break;
            }
        }
        public async void btnCancelar_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }
      
        /// <summary>
        /// Step 1. It shows a message for an empty or malformed address. Otherwise it sends the
        /// code and switches to the step 2 grid, but only if the mail call reports success.
        /// </summary>
        private async void btnSiguiente_Clicked(object sender, EventArgs e)
        {
          
            // Both null and empty text become "". Whitespace-only text also trims to "", so all
            // three get the same prompt.
            if(string.IsNullOrEmpty(correo.Text))
            {
                email = "";
            }
            else
            {
                email = correo.Text.Trim();
            }

            if(email == "")
            {
                carnetdigital.Utilidades.SystemMessagge(2, "Tómate tu tiempo", "Para poder enviar el código de verificacion escribe tu correo");
            }
            else
            {
                if (IsValidEmail(email))
                {
                    // The token is replaced before sending, so after a failed send the old code no
                    // longer matches even though the view stays on step 1.
                    token = GenerarToken();
                    try
                    {
                       // The send counts as successful only when the response's "estado" is true.
                       // A null response, a missing key or false all compare unequal to true and
                       // throw, and the exception text is shown.
                       if (carnetdigital.Utilidades.EnviarCorreo(email, "Actualización de correo", "Hemos recibido una solicitud para registrar/actualizar su correo electronico de su perfil en la Institución Ejemplar. <br>Si usted no ha solicitado esta acción, por favor ignore este mensaje. <br>Codigo de confirmación:" + token)?["estado"]?.Value<bool>() != true)
                           throw new Exception("No pudimos enviar el código, intentalo mas tarde 😅");
                       carnetdigital.Utilidades.SystemMessagge(1, "Código enviado", "Revisa las últimas notificaciones del dispositivo y copia el código de verificación.");
                  
                    }
                    catch (Exception ex)
                    {
                       carnetdigital.Utilidades.SystemMessagge(2, ex.Message);
                       // Returning here keeps step 1 visible so the user can retry.
                       return;
                    }
                    gridPaso1.IsVisible = false;
                    gridPaso2.IsVisible = true;
                    tituloPaso.Text = "Paso 2 de 2";

                    // The step indicators recolour 200 ms after the grids swap.
                    await Task.Delay(200);

                    paso1.BackgroundColor = Color.LightGray;
                    paso2.BackgroundColor = Color.FromHex("01A63E");
                  
                }
                else
                {
                   carnetdigital.Utilidades.SystemMessagge(2, "Tómate tu tiempo", "Para poder enviar el código de verificacion escribe un correo válido");
                }
            }
        }

        public bool IsValidEmail(string email)
        {
            string expresion = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

            if (Regex.IsMatch(email.ToString().Trim(), expresion))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns a uniform value from 100000 to 999999. limite is the largest multiple of 900000
        /// that fits in a uint: 4772 × 900000 = 4294800000. Draws at or above it are thrown away so
        /// that every remainder is equally likely. An accepted draw goes through % 900000, giving 0
        /// to 899999, and then + 100000.
        /// </summary>
        static int GenerarToken()
        {
            const uint rango = 900000;
            uint limite = uint.MaxValue - (uint.MaxValue % rango);
            byte[] bytes = new byte[4];
            uint valor;
            using (var rng = RandomNumberGenerator.Create())
            {
                do
                {
                    rng.GetBytes(bytes);
                    valor = BitConverter.ToUInt32(bytes, 0);
                }
                while (valor >= limite);
            }
            return (int)(valor % rango) + 100000;
        }

        /// <summary>
        /// Resends to the email saved in step 1 with a fresh token. It runs synchronously, and on
        /// failure the popup stays on step 2 with only a message shown.
        /// </summary>
        private void btnNuevoCodigo_Clicked(object sender, EventArgs e)
        {
            try
            {
                token = GenerarToken();
                if (carnetdigital.Utilidades.EnviarCorreo(email, "Actualizacion de correo", "Hemos recibido una solicitud para  registrar/actualizar su correo electronico de su perfil<br>" +
                              "Su codigo de confirmacion es:" + token + "<br>" + "Si usted no ha solicitado esta acción, por favor ignore este mensaje")?["estado"]?.Value<bool>() != true)
                    throw new Exception("No pudimos enviar el código, intentalo mas tarde 😅");
                carnetdigital.Utilidades.SystemMessagge(1, "Nuevo código enviado", "Revisa las últimas notificaciones del dispositivo y copia el código de verificación.");
            }
            catch (Exception ex)
            {
               carnetdigital.Utilidades.SystemMessagge(2, ex.Message);
            }
        }

       
       private async void btnConfirmar_Clicked(object sender, EventArgs e)
        {
            // All six boxes must be non-empty; & evaluates every check.
            if (!string.IsNullOrEmpty(entry1.Text) & !string.IsNullOrEmpty(entry2.Text) & !string.IsNullOrEmpty(entry3.Text) & !string.IsNullOrEmpty(entry4.Text) & !string.IsNullOrEmpty(entry5.Text) & !string.IsNullOrEmpty(entry6.Text))
            {
                string codigo = entry1.Text + entry2.Text + entry3.Text + entry4.Text + entry5.Text + entry6.Text;
                int opcion = 0;

                // OnTextChanged keeps only digits, so the joined text parses. For example, boxes
                // 1,2,3,4,5,6 give 123456, which is compared with token. A code starting with 0
                // parses below 100000 and can never match.
                if (int.Parse(codigo) == token)
                {
                    // Se guarda igual que el celular: el usuario es el correo institucional sin dominio.
                    string usuario = Models.CarouselCarnets.usuarionombre;
                    InformacionPersonal.CrearActualizarCorreo(Models.Login.Personaid, email, "1", usuario.Substring(0, usuario.IndexOf('@')), "1");
                    // Pushes the new address to the profile page so it shows without reloading.
                    PerfilPage.actualizarCorreo(email);
                    // The popup starts closing before the success message appears.
                    cerrar();

                   carnetdigital.Utilidades.SystemMessagge(1, "Código correcto", "Su correo electronico ha sido validado y actualizado correctamente.");
               

                }
                else
                {
                    // A wrong code turns the borders red after this delay plus the one inside
                    // ActualizarColoresBordes. That call is not awaited, so the message appears
                    // before the recolour.
                    await Task.Delay(200);
                    ActualizarColoresBordes(opcion);

                   carnetdigital.Utilidades.SystemMessagge(2, "Código incorrecto", "El código que ingresó no coincide con el último código enviado, por favor verifique sus ultimos correos entrantes.");
                
                }
            }
            else
            {
               carnetdigital.Utilidades.SystemMessagge(2, "Error", "Debe escribir el codigo primero");
          
            }
           

        }
        /// <summary>
        /// PopAsync is not awaited, so the caller continues at once.
        /// </summary>
        void cerrar()
        {
            PopupNavigation.Instance.PopAsync();
        }

        private async void ActualizarColoresBordes(int opcion)
        {
            await Task.Delay(200);
            frameentry1.BorderColor = Color.Red;
            frameentry2.BorderColor = Color.Red;
            frameentry3.BorderColor = Color.Red;
            frameentry4.BorderColor = Color.Red;
            frameentry5.BorderColor = Color.Red;
            frameentry6.BorderColor = Color.Red;
        }


        #region EVENTOS FOCUS, UNFOCUS Y CAMBIO DE TEXTO PARA EL TOKEN NUMÉRICO
        /// <summary>
        /// Highlights the focused box's frame in yellow; the entry's Parent must be a PancakeView
        /// or the cast throws. Then it makes the neighbouring boxes read-only so only the focused
        /// one is editable. OnTextChanged unlocks a neighbour right before moving focus to it.
        /// </summary>
        void FocusEventUsername(object sender, FocusEventArgs e)
        {
            var entry = sender as Entry;
            var parent = ((Xamarin.Forms.PancakeView.PancakeView)entry.Parent);

            parent.BorderColor = Color.FromHex("#EDB804");

            // The last box's frame is set green when it already holds a digit, otherwise yellow.
            if (entry.AutomationId == "entry6")
            {
                if (string.IsNullOrWhiteSpace(entry.Text))
                {
                    frameentry6.BorderColor = Color.FromHex("#EDB804");
                }
                else
                {
                    frameentry6.BorderColor = Color.FromHex("#01A63E");
                }
            }

            // The first box locks only the next one, the last box locks only the previous one, and
            // a middle box locks both.
            if (entry.AutomationId != null)
            {
                int currentIndex = entries.IndexOf(entry);
                if (currentIndex == 0)
                {
                    entries[currentIndex + 1].IsReadOnly = true;
                    return;
                }
                else if (currentIndex == entries.Count - 1)
                {
                    entries[currentIndex - 1].IsReadOnly = true;
                    return;
                }
                else
                {
                    var previousEntry = entries[currentIndex - 1];
                    var nextEntry = entries[currentIndex + 1];
                    previousEntry.IsReadOnly = true;
                    nextEntry.IsReadOnly = true;
                }
            }
        }
        /// <summary>
        /// On leaving, an empty last box goes back to grey. Every other case, including empty
        /// earlier boxes, turns the frame green.
        /// </summary>
        void UnfocusEventUsername(object sender, FocusEventArgs e)
        {
            var entry = sender as Entry;
            var parent = ((Xamarin.Forms.PancakeView.PancakeView)entry.Parent);
            if (entry.AutomationId == "entry6" && string.IsNullOrWhiteSpace(entry.Text))
            {
                frameentry6.BorderColor = Color.FromHex("#DBDBDB");
                return;
            }
            parent.BorderColor = Color.FromHex("#01A63E");
        }
        //Validar que solo se escriban numeros en los Entry
        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            Regex regex = new Regex(@"[^0-9]+");
            // Assigning the stripped text raises TextChanged again when it changed, so the rest of
            // the handler works on digits only.
            entry.Text = regex.Replace(entry.Text, "");

            // An empty first box has no previous box to move back to.
            if (entry.AutomationId == "entry1" && string.IsNullOrWhiteSpace(entry.Text))
                return;

            // Filling the last box turns all six frames green, and clearing it turns them all
            // grey.
            if (entry.AutomationId == "entry6" && !string.IsNullOrWhiteSpace(entry.Text))
            {
                frameentry1.BorderColor = Color.FromHex("#01A63E");
                frameentry2.BorderColor = Color.FromHex("#01A63E");
                frameentry3.BorderColor = Color.FromHex("#01A63E");
                frameentry4.BorderColor = Color.FromHex("#01A63E");
                frameentry5.BorderColor = Color.FromHex("#01A63E");
                frameentry6.BorderColor = Color.FromHex("#01A63E");
            }
            else if (entry.AutomationId == "entry6" && string.IsNullOrWhiteSpace(entry.Text))
            {
                frameentry1.BorderColor = Color.FromHex("#DBDBDB");
                frameentry2.BorderColor = Color.FromHex("#DBDBDB");
                frameentry3.BorderColor = Color.FromHex("#DBDBDB");
                frameentry4.BorderColor = Color.FromHex("#DBDBDB");
                frameentry5.BorderColor = Color.FromHex("#DBDBDB");
                frameentry6.BorderColor = Color.FromHex("#DBDBDB");
            }



            // Stops when the box is empty but its text did not get shorter, such as a typed letter
            // that was stripped.
            if (string.IsNullOrWhiteSpace(entry.Text) && (e.OldTextValue ?? "").Length <= e.NewTextValue.Length)
                return;

            // if this is the maximum length, we're moving to next entry
            if (entry.Text.Length >= entry.MaxLength)
            {
                // get the current index
                int currentIndex = entries.IndexOf(entry);
                // The last box has no next box, so focus stays there.
                if (currentIndex < entries.Count - 1)
                {
                    var nextEntry = entries[currentIndex + 1];
                    // The focus handler locked this box, so it must be unlocked before focus moves
                    // into it.
                    nextEntry.IsReadOnly = false;
                    // Focus moves forward only when the box holds a number.
                    if (int.TryParse(entry.Text, out int parsed))
                    {
                        nextEntry.Focus();
                    }
                }
            }
            // otherwise if we're deleting, and the string is empty, try to get the previous
            else if (entry.Text.Length == 0 || (e.OldTextValue.Length > e.NewTextValue.Length && e.OldTextValue.EndsWith("")))
            {
                int currentIndex = entries.IndexOf(entry);
                if (currentIndex > 0 || e.OldTextValue.Length > 0)
                {
                    // Unlocks the previous box and focuses it, so a further backspace edits the
                    // digit before.
                    var previousEntry = entries[currentIndex - 1];
                    previousEntry.IsReadOnly = false;
                    previousEntry.Focus();
                }
            }
        }
        #endregion
    }
}
