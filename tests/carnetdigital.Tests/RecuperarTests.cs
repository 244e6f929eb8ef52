/*
 * Walks the four-step password recovery page, opened from the login's forgot-password link: find
 * the user, choose SMS or email, enter the code, and set a new password. Each step is a
 * StackLayout named Page1 to Page4, and Visible reports whether one of them is showing. The
 * constructor resets state, launches to the login and keeps both the login and the recovery page
 * in readonly fields, so a test can log in again after recovering. Codes are read with
 * UltimoCodigo, and stored passwords are checked through Almacen.
 */
using carnetdigital.Popup;
using carnetdigital.Views;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class RecuperarTests
    {
        readonly LoginPage login;
        readonly RecuperarPage recuperar;

        public RecuperarTests()
        {
            Restablecer();
            login = (LoginPage)Lanzar();
            Tocar(Buscar<Label>(login, l => l.Text == "¿Olvidaste tu contraseña?"));
            Esperar(() => PaginaVisible is RecuperarPage);
            recuperar = (RecuperarPage)PaginaVisible;
        }

        bool Visible(string paso) => EnUi(() => Campo<StackLayout>(recuperar, paso).IsVisible);

        /// <summary>
        /// This local Buscar(string) sits beside the imported generic Buscar&lt;T&gt;; calls that
        /// pass a type argument still reach the helper.
        /// </summary>
        void Buscar(string usuario)
        {
            Escribir(Campo<Entry>(recuperar, "txtUsuario"), usuario);
            Pulsar(Boton(recuperar, "Buscar"));
        }

        void Enviar(string medio)
        {
            // medio names a RadioButton field, which is checked directly before Siguiente is
            // pressed.
            EnUi(() => Campo<RadioButton>(recuperar, medio).IsChecked = true);
            Pulsar(Boton(recuperar, "Siguiente"));
        }

        [Fact]
        public void RecuperarPorSms_CambiaLaClaveYSeIngresaConLaNueva()
        {
            Buscar("ana.ruiz");
            Assert.True(Visible("Page2"));
            // Step two shows only fragments of the contact data: the phone's last two digits, the
            // email's first character, and its last local character plus the domain.
            Assert.Equal(("67", "a", "z@correo.example"), EnUi(() => (Campo<Span>(recuperar, "spanNumero").Text,
                Campo<Span>(recuperar, "spanEmailInicial").Text, Campo<Span>(recuperar, "spanEmailFinal").Text)));
            Enviar("smsRadioButton");
            Assert.True(Visible("Page3"));
            var (codigo, destino) = UltimoCodigo();
            Assert.Equal("3001234567", destino);
            EscribirCodigo(recuperar, codigo);
            Pulsar(Boton(recuperar, "Continuar"));
            Assert.True(Visible("Page4"));
            Escribir(Campo<Entry>(recuperar, "txtPassword"), "Nueva&2025+");
            Escribir(Campo<Entry>(recuperar, "txtPassword2"), "Nueva&2025+");
            Pulsar(Boton(recuperar, "Cambiar contraseña"));
            // The new password is stored before the success popup is dismissed.
            Assert.Equal("Nueva&2025+", (string)Almacen()["usuarios"][0]["Password"]);

            var exito = EsperarPopup<PopupMessageBtn>();
            Pulsar(Campo<Button>(exito, "btnFunction"));
            Esperar(() => PaginaVisible is LoginPage && PopupArriba == null);

            // The old password must now fail with the error span, and the new one must reach
            // onboarding.
            IniciarSesion(login, "ana.ruiz", "Clave#2024");
            Esperar(() => Campo<Span>(login, "spanError").Text == "Usuario o contraseña invalido.");
            IniciarSesion(login, "ana.ruiz", "Nueva&2025+");
            Esperar(() => Application.Current.MainPage is OnBoarding);
        }

        [Fact]
        public void RecuperarPorCorreo_ElCodigoLlegaAlCorreoYUnCodigoErradoNoAvanza()
        {
            Buscar("carlos.perez");
            // Pressing Siguiente before choosing a medium is refused.
            Pulsar(Boton(recuperar, "Siguiente"));
            Assert.Equal("Alto!", Mensaje().titulo);
            // With the server stopped, sending by email shows an error title and stays on Page2
            // until the server is back.
            DetenerServidor();
            Enviar("emailRadioButton");
            Assert.Equal("Upss!", Mensaje().titulo);
            Assert.True(Visible("Page2"));
            IniciarServidor();
            Pulsar(Boton(recuperar, "Siguiente"));
            var (codigo, destino) = UltimoCodigo();
            Assert.Equal("carlos.perez@correo.example", destino);
            Pulsar(Boton(recuperar, "Enviar un nuevo código"));
            var (nuevo, _) = UltimoCodigo();
            Assert.Equal("Nuevo código enviado", Mensaje().titulo);
            // Types a code chosen to differ from the resent one, nuevo, which must keep the page
            // on step three. The correct nuevo then advances it.
            EscribirCodigo(recuperar, nuevo == "000000" ? "111111" : "000000");
            Pulsar(Boton(recuperar, "Continuar"));
            Assert.True(Visible("Page3"));
            EscribirCodigo(recuperar, nuevo);
            Pulsar(Boton(recuperar, "Continuar"));
            Assert.True(Visible("Page4"));
            // The back ImageButton moves one step back, from Page4 to Page3, and the step label
            // follows.
            EnUi(() => ((IButtonController)Buscar<ImageButton>(recuperar)).SendClicked());
            Assert.True(Visible("Page3"));
            Assert.Equal("Paso 3 de 4", EnUi(() => Campo<Label>(recuperar, "lblPasos").Text));
        }

        [Fact]
        public void LasReglasDeLaClave_SeMarcanUnaAUnaYLaConfirmacionDebeCoincidir()
        {
            Buscar("ana.ruiz");
            Enviar("smsRadioButton");
            EscribirCodigo(recuperar, UltimoCodigo().codigo);
            Pulsar(Boton(recuperar, "Continuar"));
            var clave = Campo<Entry>(recuperar, "txtPassword");
            // Builds a five-character map of the rule icons, with 1 where an icon shows
            // valido.svg. For "abc" only the second rule passes (01000), while "Abc1#xyz" passes
            // all five.
            string Reglas() => EnUi(() => string.Concat(new[] { "svg1", "svg2", "svg3", "svg4", "svg5" }
                .Select(n => Campo<Controls.SVGImage>(recuperar, n).Source == "valido.svg" ? "1" : "0")));
            Escribir(clave, "abc");
            Assert.Equal("01000", Reglas());
            // error2 stays visible while any rule fails.
            Assert.True(EnUi(() => Campo<StackLayout>(recuperar, "error2").IsVisible));
            Escribir(clave, "Abc1#xyz");
            Assert.Equal("11111", Reglas());
            Assert.False(EnUi(() => Campo<StackLayout>(recuperar, "error2").IsVisible));
            Escribir(Campo<Entry>(recuperar, "txtPassword2"), "Abc1#xy");
            // A confirmation one character short shows the mismatch label. Submitting is then
            // refused and the stored password is unchanged.
            Assert.True(EnUi(() => Campo<Label>(recuperar, "error").IsVisible));
            Pulsar(Boton(recuperar, "Cambiar contraseña"));
            Assert.Equal("Alto!", Mensaje().titulo);
            Assert.Equal("Clave#2024", (string)Almacen()["usuarios"][0]["Password"]);
        }

        [Fact]
        public void UsuarioDesconocidoOVacio_AvisaYAtrasCierraLaPagina()
        {
            // An empty user and an unknown user give different titles and stay on Page1, and back
            // on Page1 closes the page.
            Pulsar(Boton(recuperar, "Buscar"));
            Assert.Equal("Alto!", Mensaje().titulo);
            Buscar("nadie");
            Assert.Equal("Oops", Mensaje().titulo);
            Assert.True(Visible("Page1"));
            EnUi(() => ((IButtonController)Buscar<ImageButton>(recuperar)).SendClicked());
            Esperar(() => PaginaVisible is LoginPage);
        }
    }
}
