using System.Linq;
using carnetdigital.Popup;
using carnetdigital.Views;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Set once per test by the constructor, from the page that the launcher shows after the
        /// reset.
        /// </summary>
        readonly LoginPage login;

        public LoginTests()
        {
            Restablecer();
            login = (LoginPage)Lanzar();
        }

        void Ingresar(string usuario, string clave) => IniciarSesion(login, usuario, clave);

        [Fact]
        public void UsuarioYClaveBuenos_GuardanLaSesionRegistranElIngresoYAbrenLaBienvenida()
        {
            // The user name is typed in capitals with an accent, while another test types
            // "ana.ruiz", and both expect user 501. This test therefore requires log-in to accept
            // either form for the same account.
            Ingresar("ANA.RUÍZ", "Clave#2024");
            Esperar(() => Application.Current.MainPage is OnBoarding);
            var sesion = EnUi(() => App.Database.GetAplicacionList());
            Assert.Equal("1001", Assert.Single(sesion).Personaid);
            var log = Assert.Single(Almacen()["logs"].AsArray());
            Assert.Equal("501", (string)log["usuarioid"]);
            Assert.Equal("1001", (string)log["personaid"]);
            Assert.Equal("127.0.0.1", (string)log["ippublica"]);
        }

        [Fact]
        public void SinLaPaginaDeIp_ElIngresoSigueYSeRegistraSinIpPublica()
        {
            var ip = System.Environment.GetEnvironmentVariable("CARNET_IPCHECK_URL");
            // Appending a path to the IP check address makes that lookup fail. The finally block
            // restores the address because environment variables are shared by every test in the
            // process.
            System.Environment.SetEnvironmentVariable("CARNET_IPCHECK_URL", ip + "/no-existe");
            try
            {
                Ingresar("ana.ruiz", "Clave#2024");
                Esperar(() => Application.Current.MainPage is OnBoarding);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("CARNET_IPCHECK_URL", ip);
            }
            var log = Assert.Single(Almacen()["logs"].AsArray());
            // The log-in is still logged when the lookup fails, with an empty string for the
            // public IP.
            Assert.Equal(("501", ""), ((string)log["usuarioid"], (string)log["ippublica"]));
        }

        [Fact]
        public void ClaveEquivocada_LaPaginaSeQuedaConSuError()
        {
            Ingresar("ana.ruiz", "otra");
            var error = Campo<Span>(login, "spanError");
            // The error Span is read inside Esperar, so it is checked on the UI thread until the
            // asynchronous log-in has written its message.
            Esperar(() => error.Text == "Usuario o contraseña invalido.");
            Assert.Same(login, EnUi(() => Application.Current.MainPage));
            // A rejected password must leave no log entry on the server.
            Assert.Empty(Almacen()["logs"].AsArray());
        }

        [Fact]
        public void CampoVacio_AvisaYNoEnviaNada()
        {
            Escribir(Campo<Entry>(login, "txtUsuario"), "ana.ruiz");
            // Only the user name is filled in, so the password field is left empty.
            Pulsar(Boton(login, "Ingresar"));
            Assert.Equal("¡Espera, faltó algo!", Mensaje().titulo);
            // Asentar lets queued UI work finish. A loading popup pushed after the warning would
            // therefore already be on the stack when the next line checks it.
            Asentar();
            Assert.DoesNotContain(EnUi(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack), p => p is LoadingPopup);
            Assert.Empty(Almacen()["logs"].AsArray());
        }
    }
}
