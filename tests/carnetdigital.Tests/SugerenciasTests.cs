/*
 * Checks the suggestions tab (index 2) for person 1002: choosing a type, writing text, confirming
 * in a popup and storing the suggestion. The constructor resets state, opens the tab and keeps the
 * type picker and the text editor in fields shared by every test. Sending opens
 * ConfirmacionSugerencia and clears the form. Only the popup's confirm button stores a record,
 * which Almacen exposes under sugerencias.
 */
using System.Linq;
using carnetdigital.Controls;
using carnetdigital.Popup;
using carnetdigital.Views;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class SugerenciasTests
    {
        readonly SugerenciasPage sugerencias;
        readonly BorderlessPicker tipo;
        readonly Editor texto;

        public SugerenciasTests()
        {
            Restablecer();
            sugerencias = Pestana<SugerenciasPage>(LanzarConSesion("1002"), 2);
            tipo = Campo<BorderlessPicker>(sugerencias, "sugerenciaTipo");
            texto = Campo<Editor>(sugerencias, "txtentry");
        }

        [Fact]
        public void EnviarUnaSugerencia_QuedaGuardadaConTipoTextoYPersona()
        {
            Assert.Equal(new[] { "Sugerencia", "Queja", "Felicitación" }, EnUi(() => tipo.ItemsSource.Cast<string>().ToArray()));
            // SelectedIndex 1 is stored as tiposugerenciaid "2", as asserted below.
            EnUi(() => tipo.SelectedIndex = 1);
            // The ampersand and plus check that the text is stored unchanged.
            Escribir(texto, "Modo oscuro & letra grande + clara");
            Pulsar(Campo<Button>(sugerencias, "btnEnviarSugerencia"));
            var confirmacion = EsperarPopup<ConfirmacionSugerencia>();
            // The form is already cleared while the confirmation is open, before confirming: index
            // -1 and empty text.
            Assert.Equal((-1, ""), EnUi(() => (tipo.SelectedIndex, texto.Text)));
            Pulsar(Campo<Button>(confirmacion, "btnEnviarSugerencia"));
            Assert.Equal("Mensaje enviado exitosamente", Mensaje().titulo);
            var guardada = Assert.Single(Almacen()["sugerencias"].AsArray());
            Assert.Equal(("2", "Modo oscuro & letra grande + clara", "1002"),
                ((string)guardada["tiposugerenciaid"], (string)guardada["sugerenciadescripcion"], (string)guardada["personaid"]));
        }

        [Fact]
        public void VolverDesdeLaConfirmacion_NoEnviaNada()
        {
            EnUi(() => tipo.SelectedIndex = 0);
            Escribir(texto, "Hola");
            Pulsar(Campo<Button>(sugerencias, "btnEnviarSugerencia"));
            // Going back from the confirmation closes it without storing anything.
            Pulsar(Campo<Button>(EsperarPopup<ConfirmacionSugerencia>(), "btnVolverSugerencia"));
            Esperar(() => PopupArriba == null);
            Assert.Empty(Almacen()["sugerencias"].AsArray());
        }

        [Fact]
        public void SinTipoSinTextoOSoloEspacios_AvisaYNoEnvia()
        {
            var enviar = Campo<Button>(sugerencias, "btnEnviarSugerencia");
            // A missing type, missing text and whitespace-only text each produce their own
            // message, and nothing is stored.
            Escribir(texto, "Hola");
            Pulsar(enviar);
            Assert.Equal("Espera un momento, falta algo", Mensaje().titulo);
            EnUi(() => { texto.Text = null; tipo.SelectedIndex = 0; });
            Pulsar(enviar);
            Assert.Equal("Tómate tu tiempo", Mensaje().titulo);
            Escribir(texto, "   ");
            Pulsar(enviar);
            EsperarMensaje("☝ La sugerencia no puede ser solo espacios.");
            Assert.Empty(Almacen()["sugerencias"].AsArray());
        }

        [Fact]
        public void ElBotonDeAmpliar_AlternaLaAlturaDelTexto()
        {
            var marco = Campo<VisualElement>(sugerencias, "frameTextarea");
            var ampliar = Buscar<ImageButton>(sugerencias);
            EnUi(() => ((IButtonController)ampliar).SendClicked());
            // Each click of the enlarge button toggles the frame height, from 150 back to 90.
            Esperar(() => marco.HeightRequest == 150);
            EnUi(() => ((IButtonController)ampliar).SendClicked());
            Esperar(() => marco.HeightRequest == 90);
        }
    }
}
