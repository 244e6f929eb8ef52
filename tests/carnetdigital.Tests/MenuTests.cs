/*
 * Tests the app's popup menu, its pages and its connectivity screens end to end, using the static
 * helpers imported from Dispositivo. xUnit creates a new MenuTests instance for each test, and the
 * constructor calls Restablecer, so each test starts from a reset state. Most tests launch with a
 * stored session for person id 1002 and take tab 0 as the InicioPage. They open the menu by
 * clicking the logo in that page's title view. UI reads and writes go through EnUi, and each
 * navigation or popup change is awaited with an Esperar predicate before the test asserts.
 */
using System;
using System.IO;
using System.Linq;
using carnetdigital.Models;
using carnetdigital.Popup;
using carnetdigital.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Runs before every test because xUnit builds a fresh instance per test, so no test
        /// depends on what an earlier one left behind.
        /// </summary>
        public MenuTests() => Restablecer();

        /// <summary>
        /// Opens the menu the way a user would: it finds the ImageButton in Inicio's navigation
        /// title view, clicks it on the UI thread, and returns the PopupBoxview once it is on top.
        /// Callers must pass the InicioPage tab, because the title view is read from that page.
        /// </summary>
        static PopupBoxview AbrirMenu(InicioPage inicio)
        {
            var logo = Buscar<ImageButton>(EnUi(() => NavigationPage.GetTitleView(inicio)));
            EnUi(() => ((IButtonController)logo).SendClicked());
            return EsperarPopup<PopupBoxview>();
        }

        [Fact]
        public void ElMenu_AbreYCierraSusCuatroPaginas()
        {
            var inicio = Pestana<InicioPage>(LanzarConSesion("1002"), 0);
            var paginas = new[] { ("Acerca de", typeof(AcercaDe)), ("Soporte y ayuda", typeof(SoporteYAyuda)),
                ("Políticas de privacidad", typeof(PoliticasPage)), ("Términos y condiciones", typeof(TerminosYCondiciones)) };
            foreach (var (boton, tipo) in paginas)
            {
                Pulsar(Boton(AbrirMenu(inicio), boton));
                Esperar(() => PopupArriba == null && PaginaVisible.GetType() == tipo);
                // Prefers the ImageButton whose file source is Back and falls back to the first
                // ImageButton on the page, so it also works on pages that build their back button
                // differently.
                var atras = Buscar<ImageButton>(PaginaVisible, b => b.Source is FileImageSource f && f.File == "Back")
                    ?? Buscar<ImageButton>(PaginaVisible);
                EnUi(() => ((IButtonController)atras).SendClicked());
                // Returning to CarnetDigitalPage is required before the next entry is opened from
                // the menu again.
                Esperar(() => PaginaVisible is CarnetDigitalPage);
            }
        }

        [Fact]
        public void Soporte_IndicadoresSiguenLaTarjetaYElChatAbreSuDireccion()
        {
            Pulsar(Boton(AbrirMenu(Pestana<InicioPage>(LanzarConSesion("1002"), 0)), "Soporte y ayuda"));
            Esperar(() => PaginaVisible is SoporteYAyuda);
            var soporte = (SoporteYAyuda)PaginaVisible;
            // Reads the indicator BoxViews once. Activos re-reads their colors later, so the
            // assertions depend on the page recoloring these same views.
            var indicadores = EnUi(() => Campo<StackLayout>(soporte, "IndicatorContainer").Children.Cast<BoxView>().ToList());
            bool[] Activos() => EnUi(() => indicadores.Select(b => b.Color == Color.FromHex("#01A63E")).ToArray());
            Assert.Equal(new[] { true, false, false, false }, Activos());
            // Sliding to position 2 must move the highlight to the third indicator.
            Deslizar(Campo<CarouselView>(soporte, "carouselView"), 2);
            Assert.Equal(new[] { false, false, true, false }, Activos());

            // Captures console output around the chat button so the test can see the address the
            // app writes when it opens a link. The finally block restores Console.Out even if
            // Pulsar throws; otherwise later output would keep going into this StringWriter.
            var salida = new StringWriter();
            var consola = Console.Out;
            Console.SetOut(salida);
            try { Pulsar(Boton(soporte, "Chatear con un asesor")); }
            finally { Console.SetOut(consola); }
            Assert.Contains("Abriendo: https://www.university.example/canales-atencion/tecnologia/", salida.ToString());
        }

        [Fact]
        public void LosEnlacesDelLogin_AbrenPoliticasYTerminos()
        {
            var login = (LoginPage)Lanzar();
            Tocar(Buscar<Label>(login, l => l.Text == "Políticas de privacidad"));
            Esperar(() => PaginaVisible is PoliticasPage);
            // The policies page is popped with PopModalAsync to return to the login before the
            // second link is tapped.
            EnUi(() => PaginaVisible.Navigation.PopModalAsync());
            Tocar(Buscar<Label>(login, l => l.Text == "Términos y condiciones"));
            Esperar(() => PaginaVisible is TerminosYCondiciones);
        }

        [Fact]
        public void Salir_BorraLaSesionYVuelveAlLogin()
        {
            var inicio = Pestana<InicioPage>(LanzarConSesion("1002"), 0);
            // Waits for the person data to load, so the later check that logout clears it means
            // something.
            Esperar(() => Persona.InfoPersona != null);
            Pulsar(Boton(AbrirMenu(inicio), "Salir"));
            Esperar(() => Application.Current.MainPage is LoginPage);
            // Logout must delete the database file and null the in-memory person, so a relaunch
            // has no session and lands on the login.
            Assert.False(File.Exists(RutaBaseDatos));
            Assert.Null(Persona.InfoPersona);
            Assert.IsType<LoginPage>(Lanzar());
        }

        [Fact]
        public void SinConexion_CadaPestanaLlevaALaVerificacionYReintentarVuelveAEsaPestana()
        {
            var pestanas = LanzarConSesion("1002");
            // Cuts connectivity before switching to tab 3, so the tab change must replace MainPage
            // with the verification page.
            Connectivity.NetworkAccess = NetworkAccess.None;
            EnUi(() => pestanas.CurrentPage = pestanas.Children[3]);
            var verificar = Assert.IsType<VerificarConexionPage>(EnUi(() => Application.Current.MainPage));
            Assert.Equal("PARECE QUE NO ESTAS CONECTADO", verificar.textotitle);

            // Retrying while still offline must keep the verification page as MainPage.
            Pulsar(Boton(verificar, "Intenta conectar nuevamente"));
            verificar = Assert.IsType<VerificarConexionPage>(EnUi(() => Application.Current.MainPage));

            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Pulsar(Boton(verificar, "Intenta conectar nuevamente"));
            Esperar(() => Application.Current.MainPage is CarnetDigitalPage);
            // Reads pestanas again from MainPage after the retry, then checks that tab 3, the tab
            // the user was heading to, is current again.
            pestanas = (CarnetDigitalPage)EnUi(() => Application.Current.MainPage);
            Assert.Same(pestanas.Children[3], EnUi(() => pestanas.CurrentPage));
        }

        [Fact]
        public void SinConexionAlIngresar_ElLoginLoAvisa()
        {
            var login = (LoginPage)Lanzar();
            Connectivity.NetworkAccess = NetworkAccess.None;
            // A login attempt with NetworkAccess.None must show the failure popup instead of
            // continuing.
            IniciarSesion(login, "carlos.perez", "Docente#2024");
            Assert.Equal("¡Algo no resulto bien!", Mensaje().titulo);
        }

        [Fact]
        public void SinRespuestaDelServidor_ElInicioMuestraElErrorDeServidor()
        {
            // Seeds a session record straight into the database and stops the server, so launching
            // with a session but no server response shows the server error title.
            new Database(RutaBaseDatos).SaveAplicacion(new Aplicacion { Personaid = "1002" });
            DetenerServidor();
            Lanzar();
            Esperar(() => Application.Current.MainPage is VerificarConexionPage);
            var verificar = (VerificarConexionPage)EnUi(() => Application.Current.MainPage);
            Assert.Equal("ERROR DE SERVIDOR", verificar.textotitle);
        }
    }
}
