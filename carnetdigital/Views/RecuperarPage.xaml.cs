/*
 * Runs a four-step password recovery flow on one page, showing the sections Page1 to Page4 one at
 * a time while the bars bv1 to bv4 and the header labels track the step. The typed user name is
 * looked up through RecuperarContraseña.ObtenerContacto, which fills numero and correo. A
 * six-digit code is then generated into token and sent by SMS or e-mail through Utilidades. The
 * six digit entries are joined and compared with token, and finally the new password, checked on
 * each keystroke into allValid, is submitted through CambioContraseña. The handlers share these
 * fields, so a code must be sent before verification can pass, and limpiar returns everything to
 * step one.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using carnetdigital.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecuperarPage : ContentPage
    {
        /// <summary>
        /// The six code digit entries in on-screen order; positions in this list decide which
        /// neighbour is locked, unlocked or focused in FocusEventUsername and OnTextChanged.
        /// </summary>
        List<Entry> entries = new List<Entry>();
        /// <summary>
        /// Contact record from the user lookup; btnBuscar_Clicked reads the phone and e-mail fields
        /// from it.
        /// </summary>
        JObject contacto = new JObject();
        /// <summary>
        /// Response of the password change call; only its "estado" flag is read to decide success.
        /// </summary>
        JObject JsonCambio = new JObject();
        /// <summary>
        /// While true, tapping the first eye icon toggles masking; txtPassword_TextChanged sets it
        /// false once every rule passes, because the icon then shows a check mark.
        /// </summary>
        bool isTapGestureEnabled = true;
        /// <summary>
        /// Same switch for the confirmation field; it starts false and txtPassword_TextChanged or
        /// txtPassword2_TextChanged set it true only while the two passwords differ.
        /// </summary>
        bool isTapGestureEnabled2;
        /// <summary>
        /// Result of the latest password rule check; it stays true until txtPassword_TextChanged
        /// first runs.
        /// </summary>
        bool allValid = true;
        string numero;
        string usuario;
        string correo;
        /// <summary>
        /// Last six-digit code sent to the user; btnContinuarVer_Clicked compares the joined
        /// entries against it and limpiar empties it.
        /// </summary>
        string token;
        public RecuperarPage()
        {
            // Only the first step bar starts green; the digit entries are added in visual order
            // because navigation between them relies on list indices.
            InitializeComponent();
            bv1.BackgroundColor = Color.Green;
            bv2.BackgroundColor = Color.Gray;
            bv3.BackgroundColor = Color.Gray;
            bv4.BackgroundColor = Color.Gray;
            entries.Add(entry1);
            entries.Add(entry2);
            entries.Add(entry3);
            entries.Add(entry4);
            entries.Add(entry5);
            entries.Add(entry6);
        }
        /// <summary>
        /// Highlights the user-name frame and the frame of the focused digit entry, then makes that
        /// entry's neighbours read-only so movement between digits goes through OnTextChanged.
        /// </summary>
        private void FocusEventUsername(object sender, FocusEventArgs e)
        {
            Entry currentEntry = sender as Entry;

            frameUsername.BorderColor = Color.FromHex("#EDB804");
            switch (currentEntry.AutomationId)
            {
                case "entry1":
                    frameentry1.BorderColor = Color.FromHex("#EDB804");
                    break;
                case "entry2":
                    frameentry2.BorderColor = Color.FromHex("#EDB804");
                    break;
                case "entry3":
                    frameentry3.BorderColor = Color.FromHex("#EDB804");
                    break;
                case "entry4":
                    frameentry4.BorderColor = Color.FromHex("#EDB804");
                    break;
                case "entry5":
                    frameentry5.BorderColor = Color.FromHex("#EDB804");
                    break;
                case "entry6":
                    // The last entry keeps a green border when focused with a digit already in it,
                    // matching the green set by OnTextChanged once the code is complete.
                    if (string.IsNullOrWhiteSpace(currentEntry.Text))
                    {
                        frameentry6.BorderColor = Color.FromHex("#EDB804");
                    }
                    else
                    {
                        frameentry6.BorderColor = Color.FromHex("#01A63E");
                    }

                    break;
                default:
                    break;
            }
            if (currentEntry.AutomationId != null)
            {
                // The first and last positions have only one neighbour, so they get their own
                // branches; for example, focusing entry3 (index 2) locks entry2 and entry4, while
                // focusing entry1 locks only entry2.
                int index = entries.IndexOf(currentEntry);
                
                if (index == 0)
                {
                    entries[index + 1].IsReadOnly = true;
                }
                else if (index == entries.Count - 1)
                {
                    entries[index - 1].IsReadOnly = true;
                }
                else
                {
                    
                    Entry previousEntry = entries[index - 1];
                    Entry nextEntry = entries[index + 1];

                    previousEntry.IsReadOnly = true;
                    nextEntry.IsReadOnly = true;
                }
            }
        }
        private void UnfocusEventUsername(object sender, FocusEventArgs e)
        {
            // Returns the frames to grey on leaving an entry; entry6 stays green when it holds a
            // digit, mirroring the focus handler.
            frameUsername.BorderColor = Color.FromHex("#DBDBDB");
            var currentEntry = sender as Entry;
            switch (currentEntry.AutomationId)
            {
                case "entry1":
                    if (currentEntry.AutomationId == "entry1")
                    {
                        frameentry1.BorderColor = Color.FromHex("#DBDBDB");
                    }
                    break;
                case "entry2":
                    if (currentEntry.AutomationId == "entry2")
                    {
                        frameentry2.BorderColor = Color.FromHex("#DBDBDB");
                    }
                    break;
                case "entry3":
                    if (currentEntry.AutomationId == "entry3")
                    {
                        frameentry3.BorderColor = Color.FromHex("#DBDBDB");
                    }
                    break;
                case "entry4":
                    if (currentEntry.AutomationId == "entry4")
                    {
                        frameentry4.BorderColor = Color.FromHex("#DBDBDB");
                    }
                    break;
                case "entry5":
                    if (currentEntry.AutomationId == "entry5")
                    {
                        frameentry5.BorderColor = Color.FromHex("#DBDBDB");
                    }
                    break;
                case "entry6":
                    if (currentEntry.AutomationId == "entry6" && string.IsNullOrWhiteSpace(currentEntry.Text))
                    {
                        frameentry6.BorderColor = Color.FromHex("#DBDBDB");
                    }
                    break;
                default:
                    break;
            }

        }
        private void FocusEventPassWord(object sender, FocusEventArgs e)
        {
            framePassword.BorderColor = Color.FromHex("#EDB804");
        }
        private void UnfocusEventPassword(object sender, FocusEventArgs e)
        {
            // The password frame turns green and the text is masked again only if the last rule
            // check passed.
            if (allValid)
            {
                framePassword.BorderColor = Color.Green;
                txtPassword.IsPassword = true;
            }
            else
            {
                framePassword.BorderColor = Color.FromHex("#DBDBDB");

            }
        }
        private void FocusEventPassWord2(object sender, FocusEventArgs e)
        {
            framePassword2.BorderColor = Color.FromHex("#EDB804");
        }
        private void UnfocusEventPassword2(object sender, FocusEventArgs e)
        {
            // The match check compares raw texts, so two empty fields also count as matching here.
            if (txtPassword.Text == txtPassword2.Text)
            {
                framePassword2.BorderColor = Color.Green;
                txtPassword2.IsPassword = true;
            }
            else
            {
                framePassword2.BorderColor = Color.FromHex("#DBDBDB");

            }
        }

        /// <summary>
        /// Tapping the text beside a radio button selects that button.
        /// </summary>
        private void OnLabelTapped(object sender, EventArgs e)
        {
            if (sender == smsLabel)
            {
                smsRadioButton.IsChecked = true;
            }
            else if (sender == emailLabel)
            {
                emailRadioButton.IsChecked = true;
            }
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The eye toggle swaps icon and masking; it is inactive once the password is valid
            // because svgp1 then shows the check mark.
            if (isTapGestureEnabled)
            {
                if (txtPassword.IsPassword)
                {
                    svgp1.Source = "eye.svg";
                    txtPassword.IsPassword = false;
                }
                else
                {
                    svgp1.Source = "ocultar.svg";
                    txtPassword.IsPassword = true;
                }
            }
        }
        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // The confirmation eye works only while the two passwords differ, since a match
            // replaces the icon with a check mark.
            if (isTapGestureEnabled2)
            {
                if (txtPassword2.IsPassword)
                {
                    svgp2.Source = "eye.svg";
                    txtPassword2.IsPassword = false;
                }
                else
                {
                    svgp2.Source = "ocultar.svg";
                    txtPassword2.IsPassword = true;
                }
            }
        }

        /// <summary>
        /// Rechecks each password rule on every keystroke. Each pattern is an anchored lookahead
        /// requiring at least one character of a class; the special-character class is anything
        /// that is not a digit or ASCII letter, so a space or "ñ" counts. For example "Abcdef1!"
        /// passes all five rules, while "abcdef1!" fails only the uppercase rule.
        /// </summary>
        private void txtPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool hasUpperCase = Regex.IsMatch(e.NewTextValue, @"^(?=.*[A-Z]).+$");
            bool hasLowerCase = Regex.IsMatch(e.NewTextValue, @"^(?=.*[a-z]).+$");
            bool hasDigit = Regex.IsMatch(e.NewTextValue, @"^(?=.*\d).+$");
            bool hasSpecialChar = Regex.IsMatch(e.NewTextValue, @"^(?=.*[^\da-zA-Z]).+$");
            bool hasMinLength = e.NewTextValue.Length >= 8;
            allValid = hasUpperCase && hasLowerCase && hasDigit && hasSpecialChar && hasMinLength;

            error2.IsVisible = !allValid;

            // Changing the first field can make or break a match with the confirmation, so the
            // confirmation's icon and eye switch are updated here too.
            if (txtPassword.Text == txtPassword2.Text)
            {
                svgp2.Source = "valido.svg";
                isTapGestureEnabled2 = false;
            }
            else
            {
                svgp2.Source = "ocultar.svg";
                isTapGestureEnabled2 = true;
            }

            // The mismatch error appears only once something has been typed in the confirmation
            // field.
            if (txtPassword.Text != txtPassword2.Text && !string.IsNullOrEmpty(txtPassword2.Text))
            {
                error.IsVisible = true;
                
            }
            else
            {
                error.IsVisible = false;
            }

            string errorSource = "circle-error.svg";
            string validSource = "valido.svg";
            string defaultSource = "ocultar.svg";


            // Each rule is paired with its indicator icon, which shows the valid or error image on
            // every keystroke.
            var requirements = new[]
            {
                (hasUpperCase, svg1),
                (hasLowerCase, svg2),
                (hasSpecialChar, svg3),
                (hasDigit, svg4),
                (hasMinLength, svg5)

            };

            foreach (var (condition, image) in requirements)
            {
                image.Source = condition ? validSource : errorSource;
            }
            // The main eye icon becomes a check mark while the password is valid, and its toggle
            // is turned off at the same time.
            svgp1.Source = allValid ? validSource : defaultSource;
            isTapGestureEnabled = !allValid;
        }

        private void txtPassword2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When the passwords differ, the icon follows the current masking state so the eye
            // still reflects whether the text is hidden.
            if (txtPassword.Text == txtPassword2.Text)
            {
                error.IsVisible = false;
                svgp2.Source = "valido.svg";
                isTapGestureEnabled2 = false;
            }
            else
            {
                error.IsVisible = true;
                isTapGestureEnabled2 = true;
                if (txtPassword2.IsPassword)
                {
                    svgp2.Source = "ocultar.svg";
                }
                else
                {
                    svgp2.Source = "eye.svg";
                }
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Handles typing in each digit entry. Any non-digit characters are removed first, so a
            // pasted "4a" leaves "4".
            Entry currentEntry = sender as Entry;

            Regex regex = new Regex("[^0-9]+");
            currentEntry.Text = regex.Replace(currentEntry.Text, "");

            // Verifica si el Entry actual es "entry1" y si el texto es nulo o vacío
            if (currentEntry.AutomationId == "entry1" && string.IsNullOrWhiteSpace(currentEntry.Text))
            {
                return; // No permite continuar si entry1 es nulo o vacío
            }

            // Typing into entry6 completes the code, so all six frames turn green; clearing entry6
            // returns all of them to grey.
            if (currentEntry.AutomationId == "entry6" && !string.IsNullOrWhiteSpace(currentEntry.Text))
            {
                frameentry1.BorderColor = Color.FromHex("#01A63E");
                frameentry2.BorderColor = Color.FromHex("#01A63E");
                frameentry3.BorderColor = Color.FromHex("#01A63E");
                frameentry4.BorderColor = Color.FromHex("#01A63E");
                frameentry5.BorderColor = Color.FromHex("#01A63E");
                frameentry6.BorderColor = Color.FromHex("#01A63E");
            }
            else if (currentEntry.AutomationId == "entry6" && string.IsNullOrWhiteSpace(currentEntry.Text))
            {
                frameentry1.BorderColor = Color.FromHex("#DBDBDB");
                frameentry2.BorderColor = Color.FromHex("#DBDBDB");
                frameentry3.BorderColor = Color.FromHex("#DBDBDB");
                frameentry4.BorderColor = Color.FromHex("#DBDBDB");
                frameentry5.BorderColor = Color.FromHex("#DBDBDB");
                frameentry6.BorderColor = Color.FromHex("#DBDBDB");
            }
            // Verifica si el texto del Entry actual está vacío sin que se haya borrado nada
            if (string.IsNullOrWhiteSpace(currentEntry.Text) && (e.OldTextValue ?? "").Length <= e.NewTextValue.Length)
            {
                return; // No hace nada si el Entry está vacío y la longitud no disminuye
            }

            // Verifica si el texto del Entry actual ha alcanzado el máximo
            if (currentEntry.Text.Length >= currentEntry.MaxLength)
            {
                // Busca el Entry siguiente y establece su IsReadOnly en false
                int index = entries.IndexOf(currentEntry);
                if (index < entries.Count - 1)
                {
                    Entry nextEntry = entries[index + 1];
                    nextEntry.IsReadOnly = false;
                    // Si el Entry actual contiene un número válido
                    if (int.TryParse(currentEntry.Text, out _))
                    {
                        // Coloca el foco en el Entry siguiente
                        nextEntry.Focus();
                    }
                }
            }
            else if (currentEntry.Text.Length == 0 || e.OldTextValue.Length > e.NewTextValue.Length && e.OldTextValue.EndsWith(""))
            {
                // Si el texto está vacío o se ha eliminado un carácter, busca el Entry anterior
                int index = entries.IndexOf(currentEntry);
                if (index > 0 || e.OldTextValue.Length > 0)
                {
                    Entry previousEntry = entries[index - 1];
                    previousEntry.IsReadOnly = false;
                    // Coloca el foco en el Entry anterior
                    previousEntry.Focus();
                }
            }
        }

        private void btnBuscar_Clicked(object sender, EventArgs e)
        {
            // Looks up the user with a lowercased name and then shows only masked contact hints.
            // If the stored usuario differs from the typed name, limpiar resets the flow first.
            if (txtUsuario.Text != null)
            {
                if (usuario != txtUsuario.Text)
                {
                    limpiar();
                }
                contacto = Models.RecuperarContraseña.ObtenerContacto(new Models.ContactoRequest(txtUsuario.Text.ToLower()));
                if (contacto != null)
                {
                    numero = contacto["Personatelefonoprincipal"]?.Value<string>() ?? "";
                    // Shows the last two phone digits; Math.Max keeps Substring valid for numbers
                    // shorter than two characters, e.g. "4521" shows "21".
                    spanNumero.Text = numero.Substring(Math.Max(numero.Length - 2, 0));

                    correo = contacto["Personacorreoprincipal"]?.Value<string>() ?? "";
                    spanEmailInicial.Text = correo.PadRight(1).Substring(0, 1);
                    var index = correo.IndexOf('@');
                    spanEmailFinal.Text = index > 0 ? correo.Substring(index - 1, 1) + "@" + correo.Substring(index + 1) : "";
                    Page1.IsVisible = false;
                    Page2.IsVisible = true;
                    bv2.BackgroundColor = Color.Green;
                    bv1.BackgroundColor = Color.Green;
                    labelHeader.Text = "Métodos de recuperacion";
                    lblPasos.Text = "Paso 2 de 4";
                }
                else
                {
                    Utilidades.SystemMessagge(2, "Oops", "No se encontro el usuario que estas buscando 😔");
                }
            }
            else
            {
                Utilidades.SystemMessagge(2, "Alto!", "Tomate tu tiempo y llena los datos amiguito");
            }
        }

        /// <summary>
        /// Sends a fresh code by the selected method and advances to verification only when the
        /// service reports success.
        /// </summary>
        private void btnSiguiente_Clicked(object sender, EventArgs e)
        {
            JObject respuesta = new JObject();
            if (smsRadioButton.IsChecked || emailRadioButton.IsChecked)
            {
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    byte[] bytes = new byte[4];
                    random.GetBytes(bytes);
                    // The remainder modulo 900000 lies in 0–899999, so adding 100000 always gives
                    // six digits, one per entry; for example, a random value of 1234567 gives
                    // 334567 and token "434567".
                    token = (100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 900000)).ToString() ?? "";
                }
                if (smsRadioButton.IsChecked == true)
                {
                    respuesta = Utilidades.EnviarSms(numero, $"Instituto Horizonte Informa:\n\nSu codigo de confirmacion es {token}\n\nSi usted no ha solicitado esta acción, por favor ignore este mensaje");
                }
                else
                {
                    respuesta = Utilidades.EnviarCorreo(correo, "RECUPERAR CONTRASEÑA", $"Hemos recibido una solicitud para recuperar la contraseña de su cuenta del Instituto Horizonte.<br>Su codigo de confirmacion es:{token}<br>Si usted no ha solicitado esta acción, por favor ignore este mensaje");

                }
                // A null response or a missing "estado" flag counts as failure and the user stays
                // on step two.
                if (respuesta?["estado"]?.Value<bool>() == true)
                {
                    Page2.IsVisible = false;
                    Page3.IsVisible = true;
                    bv2.BackgroundColor = Color.Green;
                    labelHeader.Text = "Verificación";
                    lblPasos.Text = "Paso 3 de 4";
                    bv3.BackgroundColor = Color.Green;
                }
                else
                {
                    Utilidades.SystemMessagge(2, "Upss!", "No pudimos enviar el mensaje por el metodo seleccionado por favor selecciona otro matodo o intentalo mas tarde 😅");
                }


            }
            else
            {
                Utilidades.SystemMessagge(2, "Alto!", "Tomate tu tiempo y llena los datos amiguito 🙂");
            }
        }

        private void btnContinuarVer_Clicked(object sender, EventArgs e)
        {
            // The code is the six entry texts joined in order; a null Text joins as empty, so a
            // partly filled code cannot equal a six-digit token.
            if ((entry1.Text + entry2.Text + entry3.Text + entry4.Text + entry5.Text + entry6.Text) == token) {
                Page3.IsVisible = false;
                Page4.IsVisible = true;
                bv3.BackgroundColor = Color.Green;
                bv4.BackgroundColor = Color.Green;
                labelHeader.Text = "Restablecer contraseña";
                lblPasos.Text = "Paso 4 de 4";
            }
            else
            {
                Utilidades.SystemMessagge(2, "Alto!", "Hola! parece que el codigo que ingresaste no es el mismo al que te enviamos por favor rectifica que sea el correcto 🥺\U0001f449\U0001f448");
            }

        }

        private void btnEnviar_Clicked(object sender, EventArgs e)
        {
            // Both the rule check and the match are required; the user name is lowercased the same
            // way as in the lookup.
            if (allValid && txtPassword.Text == txtPassword2.Text)
            {
                //cambiar contraseña en la DB
                JsonCambio = RecuperarContraseña.CambioContraseña(txtUsuario.Text.ToLower(), txtPassword.Text);

                if (JsonCambio?["estado"]?.Value<bool>() == true)
                {
                    // On success the page is reset before the message, which is given a new
                    // LoginPage to show.
                    limpiar();
                    LoginPage login = new LoginPage();

                    //mensaje de cambio de contraseña ocurrido con exito
                    Utilidades.SystemMessagge(1, "Cambio de contraseña realizado con éxito",
                    "Ahora puedes usar todas tus aplicaciones digitales Uniautónoma",
                    "Iniciar Sesion", "#594502", "#EDB804", login);
                }
                else
                {
                    Utilidades.SystemMessagge(2, "Hola! 🥺", "No eres tu somos nosotros 😣. " +
                    "Parece que tenemos un problema al intentar cambiar tu contraseña, por favor intenta mas tarde");
                }
            }
            else
            {
                //validar que se cumplieron los requisitos de contraseña
                if (txtPassword.Text != txtPassword2.Text)
                {
                    Utilidades.SystemMessagge(2, "Alto!", 
                    "Hola! por favor confirma la contraseña antes de continuar con el proceso de cambio de contraseña");
                }
                else
                {
                    Utilidades.SystemMessagge(2, "Alto!", 
                    "Hola! denbes cumplir con los requisitos minimos para cambiar la contraseña");
                }
            }
        }

        /// <summary>
        /// Resends a new code by the selected method; the new value replaces token, so only the
        /// latest code matches. With no method selected nothing happens.
        /// </summary>
        private void btnNuevoCodigo_Clicked(object sender, EventArgs e)
        {
            if (smsRadioButton.IsChecked || emailRadioButton.IsChecked)
            {
                byte[] bytes = new byte[4];
                using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
                {
                    rnd.GetBytes(bytes);
                }
                token = (100000 + BitConverter.ToUInt32(bytes, 0) % 900000).ToString();
                
                JObject respuesta;
                if(smsRadioButton.IsChecked)
                {
                    respuesta = Utilidades.EnviarSms(numero, "Obvenex Informa:\n\nSu codigo de confirmacion es " + token + "\n\nSi usted no ha solicitado esta acción, por favor ignore este mensaje");
                }
                else{
                    respuesta = Utilidades.EnviarCorreo(correo, "RECUPERAR CONTRASEÑA", "Hemos recibido una solicitud para recuperar la contraseña de su cuenta de la Universidad Ejemplo.<br>Su codigo de confirmacion es:" + token + "<br>Si usted no ha solicitado esta acción, por favor ignore este mensaje");
                }
                if (respuesta?["estado"]?.Value<bool>() == true)
                    Utilidades.SystemMessagge(1, "Nuevo código enviado", "Revisa las últimas notificaciones del dispositivo.");
                else
                    Utilidades.SystemMessagge(2, "Upss!", "No pudimos enviar el mensaje por el metodo seleccionado por favor selecciona otro matodo o intentalo mas tarde 😅");
            }
        }

        /// <summary>
        /// Steps back one section and greys the bar of the step being left; on step one it closes
        /// the modal page instead. The final branch handles step four.
        /// </summary>
        private void OnBackButtonClicked(object sender, EventArgs e)
        {
            if (Page1.IsVisible)
            {
                Navigation.PopModalAsync();
            }
            else if (Page2.IsVisible)
            {
                Page1.IsVisible = true;
                Page2.IsVisible = false;
                
                bv2.BackgroundColor = Color.Gray;

                labelHeader.Text = "Recuperar Credenciales";
                lblPasos.Text = "Paso 1 de 4";
            }
            else if(Page3.IsVisible)
            {
                Page2.IsVisible = true;
                Page3.IsVisible = false;
                
                bv3.BackgroundColor = Color.Gray;

                labelHeader.Text = "Métodos de recuperacion";
                lblPasos.Text = "Paso 2 de 4";
            }
            else
            {
                Page3.IsVisible = true;
                Page4.IsVisible = false;
                
                bv4.BackgroundColor = Color.Gray;

                labelHeader.Text = "Verificación";
                lblPasos.Text = "Paso 3 de 4";
            }
        }
        
        /// <summary>
        /// Closes the whole recovery page, whatever step is shown.
        /// </summary>
        private async void btnvolverInicio_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private void limpiar()
        {
            // Returns to step one with every bar grey, including bv1, which the constructor leaves
            // green.
            Page4.IsVisible = false;
            Page1.IsVisible = true;
            bv1.BackgroundColor = Color.Gray;
            bv2.BackgroundColor = Color.Gray;
            bv4.BackgroundColor = Color.Gray;
            bv3.BackgroundColor = Color.Gray;
            token = "";
            // The digit entries are cleared only when entry1 already has a non-null text.
            if (entry1.Text != null)
            {
                entry1.Text = entry2.Text = entry3.Text = entry4.Text = entry5.Text = entry6.Text = "";
            }
    
            //borrar controles de los pasos

            smsRadioButton.IsChecked = false;
    
            emailRadioButton.IsChecked = false;
    
            txtPassword.Text = "";
    
            // The confirmation is set to null rather than an empty string, unlike the first
            // password field.
            txtPassword2.Text = null;

            //reinicio del label de los pasos y el label del header
            labelHeader.Text = "Recuperar Credenciales";

            lblPasos.Text = "Paso 1 de 4";
        }
      
    }
}
