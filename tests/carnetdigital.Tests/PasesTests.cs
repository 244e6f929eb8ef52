/*
 * Covers the onboarding slides, the carnet carousel in MisPasesPage, pinning a carnet as the
 * principal pass shown on InicioPage, the zoom popup and the time-based greeting. Tests launch
 * with stored sessions for person ids 1001 or 1003 and select tabs by index: 0 is Inicio and 1 is
 * Mis pases. Pinning stores a PasePrincipal in App.Database with a position and the carnets JSON,
 * and Inicio reads it on the next launch. Several tests therefore relaunch to see the effect.
 * PaseFijado seeds that record directly, so a test can start from a pinned state without going
 * through the UI.
 */
using System.Linq;
using System.Reflection;
using carnetdigital.Models;
using carnetdigital.Popup;
using carnetdigital.Views;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class PasesTests
    {
        public PasesTests() => Restablecer();

        [Fact]
        public void Bienvenida_TresDiapositivasYComenzarAbreLasPestanas()
        {
            IniciarSesion((LoginPage)Lanzar(), "carlos.perez", "Docente#2024");
            Esperar(() => Application.Current.MainPage is OnBoarding);
            var bienvenida = (OnBoarding)EnUi(() => Application.Current.MainPage);
            // Taken before advancing so its visibility can be checked on the last slide.
            var omitir = Campo<Button>(bienvenida, "btnomitir");
            Assert.Equal(3, EnUi(() => bienvenida.Boardings.Count));
            var puntos = EnUi(() => Campo<StackLayout>(bienvenida, "IndicatorContainer").Children.Cast<BoxView>().ToList());
            // A dot counts as active when its color equals the hex color of the current slide.
            bool[] Activos() => EnUi(() => puntos.Select(p => p.Color == Color.FromHex("#96090D")).ToArray());
            Assert.Equal(new[] { true, false, false }, Activos());
            Pulsar(Boton(bienvenida, "Continuar"));
            Assert.Equal(new[] { false, true, false }, Activos());
            Pulsar(Boton(bienvenida, "Continuar"));
            // On the third slide the skip button is hidden and the main button reads Comenzar.
            // Pressing it replaces MainPage with the four-tab CarnetDigitalPage.
            Assert.False(EnUi(() => omitir.IsVisible));
            Pulsar(Boton(bienvenida, "Comenzar"));
            var pestanas = Assert.IsType<CarnetDigitalPage>(EnUi(() => Application.Current.MainPage));
            Assert.Equal(4, EnUi(() => pestanas.Children.Count));
        }

        [Fact]
        public void MisPases_UnaTarjetaPorRolEnOrdenYSusIndicadores()
        {
            var mis = Pestana<MisPasesPage>(LanzarConSesion("1003"), 1);
            var tarjetas = EnUi(() => ((CarouselCarnets)mis.BindingContext).InfoCarouselCarnet.ToList());
            // Person 1003 has two roles, so the carousel must list one card per role in this
            // order, with one indicator per card.
            Assert.Equal(new[] { "ADMINISTRATIVO", "DOCENTE" }, tarjetas.Select(t => t.rol));
            Assert.Equal(new[] { "Jefe De Admisiones", "Docente Catedra" }, tarjetas.Select(t => t.ProfesionPrograma));
            Assert.Equal("Facultad De Derecho", tarjetas[1].FacultadDepartamento);
            var indicadores = EnUi(() => mis.IndicatorContainer.Children.Cast<BoxView>().ToList());
            Assert.Equal(2, indicadores.Count);
            Assert.Equal(Color.FromHex("#96090D"), EnUi(() => indicadores[0].Color));
            Deslizar(Campo<CarouselView>(mis, "cvCarnets"), 1);
            Assert.Equal(Color.FromHex("#96090D"), EnUi(() => indicadores[1].Color));
            // After sliding to position 1, only the second dot keeps the active color and the
            // first turns light gray.
            Assert.Equal(Color.LightGray, EnUi(() => indicadores[0].Color));
        }

        [Fact]
        public void FijarUnPase_LoConfirmaYElInicioLoMuestraAlVolverAAbrir()
        {
            var pestanas = LanzarConSesion("1001");
            var inicio = Pestana<InicioPage>(pestanas, 0);
            // Person 1001 starts with no pinned pass, so Inicio shows the pin prompt frame. Its
            // button switches to the Mis pases tab rather than pinning anything itself.
            Assert.True(EnUi(() => Campo<Frame>(inicio, "fijarPase").IsVisible));
            Pulsar(Campo<Button>(inicio, "botonFIjarDesfijar"));
            Assert.Same(pestanas.Children[1], EnUi(() => pestanas.CurrentPage));

            var mis = Pestana<MisPasesPage>(pestanas, 1);
            var tarjetas = EnUi(() => ((CarouselCarnets)mis.BindingContext).InfoCarouselCarnet.ToList());
            // Maps a null state color to an empty string so all three cards can be compared in one
            // array.
            Assert.Equal(new[] { "#36AE51", "Red", "" }, tarjetas.Select(t => t.colorEstado ?? ""));
            Deslizar(Campo<CarouselView>(mis, "cvCarnets"), 1);
            Pulsar(Boton(mis, "Seleccionar como pase principal"));
            var confirmacion = EsperarPopup<ConfirmacionCarnet>();
            Assert.Equal(("Estudiante", "Administracion De Empresas"), EnUi(() => (confirmacion.rolProfesion, confirmacion.ProfesionText)));
            // Exactly one principal pass must exist, and it stores the chosen carousel index 1 as
            // the string "1".
            var pase = Assert.Single(EnUi(() => App.Database.GetPasePrincipalList()));
            Assert.Equal("1", pase.Posicion);

            // Relaunching makes Inicio read the pinned record. The code label is awaited because
            // it is filled after the page appears.
            inicio = Pestana<InicioPage>(LanzarConSesion("1001"), 0);
            Esperar(() => Campo<Label>(inicio, "labelCodigo").Text == "20201002");
            Assert.Equal("Ana Maria Ruiz Gomez", EnUi(() => Campo<Label>(inicio, "labelNombre").Text));
            Assert.Equal("FAC. DE CIENCIAS ADMINISTRATIVAS", EnUi(() => Campo<Label>(inicio, "labelFacultad").Text));
            Assert.Equal("Pase Fijado", EnUi(() => Campo<Button>(inicio, "botonFIjarDesfijar").Text));
            // nombre holds a short name that differs from the full name shown in labelNombre.
            Assert.Equal("Ana Ruiz", EnUi(() => inicio.nombre));

            pestanas = LanzarConSesion("1001");
            mis = Pestana<MisPasesPage>(pestanas, 1);
            // The carousel opens on the pinned position. Pinning position 2 afterwards must
            // replace the earlier choice, which shows as a different code on the next launch.
            Assert.Equal(1, EnUi(() => Campo<CarouselView>(mis, "cvCarnets").Position));
            Deslizar(Campo<CarouselView>(mis, "cvCarnets"), 2);
            Pulsar(Boton(mis, "Seleccionar como pase principal"));
            EsperarPopup<ConfirmacionCarnet>();
            inicio = Pestana<InicioPage>(LanzarConSesion("1001"), 0);
            Esperar(() => Campo<Label>(inicio, "labelCodigo").Text == "20151003");
        }

        [Fact]
        public void DobleToqueEnElPase_AbreElZoomConSusDatosYUnToqueLoCierra()
        {
            // Pins position 2 with the API's own JSON, so Inicio shows the third card.
            var inicio = PaseFijado(posicion: "2", json: null);
            // Two taps on the card frame open the zoom popup, and one tap on its content closes
            // it.
            Tocar(Campo<Frame>(inicio, "miMarco"), 2);
            var zoom = EsperarPopup<CarnetZoom>();
            // The zoom fields come from the pinned card: the identifier, the name and the
            // profession prefix, with the name also shown in its label.
            Assert.Equal(("20151003", "Desarrollo De Software", "Tecnólogo En "), EnUi(() => (zoom.numeroIdentificacion, zoom.Nombre, zoom.ProfesionalEn)));
            Assert.Equal("Desarrollo De Software", EnUi(() => Campo<Label>(zoom, "labelNombre").Text));
            Tocar(EnUi(() => (View)zoom.Content));
            Esperar(() => PopupArriba == null);
        }

        [Fact]
        public void UnPaseFijadoConDatosQueYaNoCoinciden_CaeEnLaPrimeraTarjeta()
        {
            // Stores "{}" as the carnets JSON, which does not match the person's cards. Inicio
            // must then fall back to the first card's code instead of position 2.
            var inicio = PaseFijado(posicion: "2", json: "{}");
            Esperar(() => Campo<Label>(inicio, "labelCodigo").Text == "20191001");
        }

        [Fact]
        public void ElSaludoSigueLaHora()
        {
            var inicio = Pestana<InicioPage>(LanzarConSesion("1002"), 0);
            // horaaletra is non-public, so it is reached by reflection and invoked with an HH:mm
            // string.
            var hora = typeof(InicioPage).GetMethod("horaaletra", BindingFlags.Instance | BindingFlags.NonPublic);
            string Saludo(string h) => (string)hora.Invoke(inicio, new object[] { h });
            // Traced boundaries: 05:59 is still night, 06:00 to 11:59 is morning, 12:00 starts the
            // afternoon, and 18:00 is night again.
            Assert.Equal("Buenas noches 🌙", Saludo("05:59"));
            Assert.Equal("Buen dia 🌥", Saludo("06:00"));
            Assert.Equal("Buen dia 🌥", Saludo("11:59"));
            Assert.Equal("Buenas tardes ☀", Saludo("12:00"));
            Assert.Equal("Buenas noches 🌙", Saludo("18:00"));
        }

        /// <summary>
        /// Ana's app started with a pinned card at that position; json null stores the API's own.
        /// </summary>
        static InicioPage PaseFijado(string posicion, string json)
        {
            // The first launch loads the person so their data can be serialized with ToString and
            // used as the stored JSON.
            LanzarConSesion("1001");
            Esperar(() => Persona.InfoPersona != null);
            var datos = EnUi(() => Persona.InfoPersona.ToString());
            App.Database.SavePasePrincipal(new PasePrincipal { Posicion = posicion, jsonCarnets = json ?? datos });
            // The second launch reads the seeded record. The wait covers both the card frame
            // becoming visible and the code label being filled.
            var inicio = Pestana<InicioPage>(LanzarConSesion("1001"), 0);
            Esperar(() => Campo<Frame>(inicio, "Carnet").IsVisible && Campo<Label>(inicio, "labelCodigo").Text != null);
            return inicio;
        }
    }
}
