/*
 * Each test starts from a new phone state and launches the app through the shared helpers in
 * Dispositivo. The first three check which page the launcher lands on: the log-in page with no
 * stored session, the card tabs with one, and the splash page on iOS before its timers route on.
 * The last waits for the stored person's data to load, then builds every page and popup the app
 * uses, so any constructor that throws in that state fails it.
 */
using System;
using carnetdigital.Models;
using carnetdigital.Popup;
using carnetdigital.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class InicioTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the server data, outbox, local database,
        /// connectivity and platform are reset before every test.
        /// </summary>
        public InicioTests() => Restablecer();

        [Fact]
        public void SinSesionGuardada_ElLanzadorMuestraElLogin()
        {
            Assert.IsType<LoginPage>(Lanzar());
        }

        [Fact]
        public void ConSesionGuardada_MuestraLasPestanasDeLaPersona()
        {
            var pagina = LanzarConSesion("1001");
            Assert.Equal(4, EnUi(() => pagina.Children.Count));
            Assert.Equal("1001", Login.Personaid);
        }

        [Fact]
        public void EnIOS_LaPantallaDeInicioEnrutaTrasSusTemporizadores()
        {
            // Set before Lanzar so the launcher takes its iOS path; Restablecer sets Android again
            // for the next test.
            DeviceInfo.Platform = DevicePlatform.iOS;
            new Database(RutaBaseDatos).SaveAplicacion(new Aplicacion { Personaid = "1002" });
            Assert.IsType<SplashScreen>(Lanzar());
            // Esperar polls on the UI thread for up to 15 seconds by default, which leaves the
            // splash timers time to replace the main page.
            Esperar(() => Application.Current.MainPage is CarnetDigitalPage);
            Assert.Equal("1002", Login.Personaid);
        }

        [Fact]
        public void CadaPaginaYPopupSeAbreDesdeElEstadoEnQueLaAppLaAbre()
        {
            LanzarConSesion("1001");
            // Waiting for the person data means each page below is built with that data already
            // loaded, as the app has it when it opens them.
            Esperar(() => Persona.InfoPersona != null);
            Func<Page>[] paginas =
            {
                () => new LoginPage(), () => new RecuperarPage(), () => new OnBoarding(), () => new PoliticasPage(),
                () => new TerminosYCondiciones(), () => new AcercaDe(), () => new SoporteYAyuda(), () => new Paises(),
                () => new VerificarConexionPage(2), () => new VerificarConexionPage(0, true),
                () => new LoadingPopup(), () => new PopupSystemMessagge(2, "Título", "Mensaje"),
                () => new PopupMessageBtn(1, "Título", "Mensaje", "Aceptar", "#594502", "#EDB804", new LoginPage()),
                () => new ConfirmacionCarnet(), () => new ConfirmacionSugerencia(), () => new CarnetZoom(),
                () => new EditarCorreoPage(), () => new EditarCelularPage(), () => new EditarDireccionPage(),
                () => new EditarFoto(), () => new PopupConfirmarFoto(), () => new PopupBoxview(),
            };
            foreach (var crear in paginas)
                Assert.NotNull(EnUi(crear));
        }
    }
}
