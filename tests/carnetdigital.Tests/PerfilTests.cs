/*
 * Tests the profile tab of person 1001: showing the stored fields, and editing the email, mobile
 * number and address through popups. The constructor resets state and opens tab 3 into perfil.
 * Abrir is called again after an edit to relaunch, proving the change was stored and not just
 * shown. The email and mobile edits share two steps. First, Siguiente sends a code, which
 * UltimoCodigo returns along with its destination. Then the code is typed and Confirmar checks it.
 * Almacen exposes the stored server data for the final assertions.
 */
using System.Linq;
using carnetdigital.Controls;
using carnetdigital.Models;
using carnetdigital.Popup;
using carnetdigital.Views;
using Xamarin.Forms;
using Xunit;
using static carnetdigital.Tests.Dispositivo;

namespace carnetdigital.Tests
{
    public class PerfilTests
    {
        PerfilPage perfil;

        public PerfilTests()
        {
            Restablecer();
            Abrir();
        }

        void Abrir() => perfil = Pestana<PerfilPage>(LanzarConSesion("1001"), 3);

        /// <summary>
        /// The page shows each value as the entry's Placeholder, not its Text, so that is what is
        /// read.
        /// </summary>
        string Fila(string nombre) => EnUi(() => Campo<UnderlineEntry>(perfil, nombre).Placeholder);

        /// <summary>
        /// Taps the "Editar" link beside a row and returns the popup it opens.
        /// </summary>
        T Editar<T>(string fila) where T : Rg.Plugins.Popup.Pages.PopupPage
        {
            // The Editar link is taken as child index 1 of the layout holding the row's entry, so
            // this depends on the row's layout order.
            Tocar(EnUi(() => ((Layout<View>)Campo<UnderlineEntry>(perfil, fila).Parent).Children[1]));
            return EsperarPopup<T>();
        }

        /// <summary>
        /// With the server down, "Siguiente" says the code was not sent and stays on step one;
        /// with it back, the code goes out.
        /// </summary>
        void SinServidorNoPasaDelPaso1(Rg.Plugins.Popup.Pages.PopupPage editar)
        {
            DetenerServidor();
            Pulsar(Boton(editar, "Siguiente"));
            Assert.Equal("No pudimos enviar el código, intentalo mas tarde 😅", Mensaje().titulo);
            Assert.True(EnUi(() => Campo<Grid>(editar, "gridPaso1").IsVisible));
            // Restarting the server before the second Siguiente lets the caller continue with a
            // code already sent and read it with UltimoCodigo.
            IniciarServidor();
            Pulsar(Boton(editar, "Siguiente"));
        }

        [Fact]
        public void ElPerfil_MuestraLosDatosDeLaPersona()
        {
            Assert.Equal("Ana Maria Ruiz Gomez", Fila("nombre"));
            Assert.Equal("Cedula De Ciudadania", Fila("tipodocumento"));
            Assert.Equal("1061000001", Fila("numerodocumento"));
            Assert.Equal("ana.ruiz@correo.example", Fila("correo"));
            Assert.Equal("3001234567", Fila("celular"));
            Assert.Equal("CL 5 # 10 - 20", Fila("direccion"));
            Assert.Equal("POPAYAN", Fila("barrio"));
            // labelPerfil holds two initials. The second person below has a double space inside
            // the name and must still yield exactly two letters.
            Assert.Equal("AR", EnUi(() => Campo<Label>(perfil, "labelPerfil").Text));

            // Resets inside the test to switch person, and reassigns perfil so Fila reads the new
            // page.
            Restablecer();
            perfil = Pestana<PerfilPage>(LanzarConSesion("1003"), 3);
            Assert.Equal(("Lucia  Torres Muñoz", "lucia.torres@correo.example"), (Fila("nombre"), Fila("correo")));
            Assert.Equal("LT", EnUi(() => Campo<Label>(perfil, "labelPerfil").Text));
        }

        [Fact]
        public void CambiarElCorreo_ConElCodigoDelCorreoLoGuardaYLoMuestra()
        {
            var editar = Editar<EditarCorreoPage>("correo");
            // A plus-addressed email must pass validation and be stored unchanged.
            Escribir(Campo<Entry>(editar, "correo"), "ana+nueva@correo.example");
            Pulsar(Boton(editar, "Siguiente"));
            var (codigo, destino) = UltimoCodigo();
            Assert.Equal("ana+nueva@correo.example", destino);
            EscribirCodigo(editar, codigo);
            Pulsar(Boton(editar, "Confirmar"));
            Assert.Equal("Código correcto", Mensaje().titulo);
            Assert.Equal("ana+nueva@correo.example", Fila("correo"));
            Abrir();
            Assert.Equal("ana+nueva@correo.example", Fila("correo"));
        }

        [Fact]
        public void ElCorreo_RechazaVacioMalEscritoYCodigoErrado()
        {
            var editar = Editar<EditarCorreoPage>("correo");
            // An empty field, and then an address without a dot after the @, are each rejected on
            // step one with their own message before any code is sent.
            Pulsar(Boton(editar, "Siguiente"));
            Assert.Equal("Para poder enviar el código de verificacion escribe tu correo", Mensaje().mensaje);
            Escribir(Campo<Entry>(editar, "correo"), "ana.nueva@correo");
            Pulsar(Boton(editar, "Siguiente"));
            Assert.Equal("Para poder enviar el código de verificacion escribe un correo válido", Mensaje().mensaje);
            Escribir(Campo<Entry>(editar, "correo"), "ana.nueva@correo.example");
            SinServidorNoPasaDelPaso1(editar);
            var codigo = UltimoCodigo().codigo;
            // Chooses a code that must differ from the real one: 222222 if the sent code is
            // 111111, otherwise 111111.
            EscribirCodigo(editar, codigo == "111111" ? "222222" : "111111");
            Pulsar(Boton(editar, "Confirmar"));
            EsperarMensaje("Código incorrecto");
            // A wrong code outlines the first code box in red and leaves the stored email as it
            // was.
            Esperar(() => Campo<Xamarin.Forms.PancakeView.PancakeView>(editar, "frameentry1").BorderColor == Color.Red);
            Assert.Equal("ana.ruiz@correo.example", (string)Almacen()["personas"][0]["CorreoPersonal"]);
        }

        [Fact]
        public void CambiarElCelular_ConOtroPaisYElCodigoDelSmsLoGuarda()
        {
            // Dragging the popup down by 100 must dismiss it, and the editor is then opened again.
            Arrastrar(Editar<EditarCelularPage>("celular"), 100);
            Esperar(() => PopupArriba == null);
            var editar = Editar<EditarCelularPage>("celular");
            Tocar(Buscar<Label>(editar, l => l.Text == "Cambiar"));
            var paises = EsperarPopup<Paises>();
            // The country list is four RadioButtons, picked by the prefix of their AutomationId.
            var opciones = EnUi(() => Campo<StackLayout>(paises, "stackContainer").Children.Cast<RadioButton>().ToList());
            Assert.Equal(4, opciones.Count);
            EnUi(() => opciones.Single(o => o.AutomationId.StartsWith("Ecuador")).IsChecked = true);
            Pulsar(Campo<Button>(paises, "btnSeleccionar"));
            // Selecting a country must return to the same EditarCelularPage instance on top, with
            // the country and its prefix in the pais entry.
            Esperar(() => PopupArriba == editar);
            Assert.Contains("Ecuador (+593)", EnUi(() => Campo<Entry>(editar, "pais").Text));

            // Nine digits are rejected and ten are accepted for the chosen country.
            Escribir(Campo<Entry>(editar, "txtcelular"), "099123456");
            Pulsar(Boton(editar, "Siguiente"));
            Assert.Equal("Para poder enviar el código de verificacion escribe un número de celular válido", Mensaje().mensaje);
            Escribir(Campo<Entry>(editar, "txtcelular"), "0991234567");
            SinServidorNoPasaDelPaso1(editar);
            var (codigo, destino) = UltimoCodigo();
            Assert.Equal("0991234567", destino);
            EscribirCodigo(editar, codigo);
            Pulsar(Boton(editar, "Confirmar"));
            Assert.Equal("Código correcto", Mensaje().titulo);
            Assert.Equal("0991234567", Fila("celular"));
            var persona = Almacen()["personas"][0];
            // The stored PaisTelefono is a separate code from the prefix shown in the entry.
            Assert.Equal(("0991234567", "58"), ((string)persona["NumeroPersonal"], (string)persona["PaisTelefono"]));
            Abrir();
            Assert.Equal("0991234567", Fila("celular"));
        }

        [Fact]
        public void CambiarLaDireccion_ComponeElTextoYLoGuarda()
        {
            var editar = Editar<EditarDireccionPage>("direccion");
            // Sets a picker's SelectedItem directly on the UI thread instead of opening the
            // picker.
            void Elegir(string picker, string valor) => EnUi(() => Campo<BorderlessPicker>(editar, picker).SelectedItem = valor);
            // Saving with nothing chosen shows the required-fields title and outlines the
            // department frame in the error color.
            Pulsar(Boton(editar, "Guardar"));
            Assert.Equal("Rellene todos los campos obligatorios denotados con un asterisco rojo.", Mensaje().titulo);
            Assert.Equal(Color.FromHex("#E73F3F"), EnUi(() => Campo<Xamarin.Forms.PancakeView.PancakeView>(editar, "dpt").BorderColor));

            Elegir("Departamento", "VALLE DEL CAUCA");
            Elegir("Ciudad", "CALI");
            // Changing the department clears the chosen city, and the city list is rebuilt for the
            // department that is selected again.
            Elegir("Departamento", "CAUCA");
            Assert.Null(EnUi(() => Campo<BorderlessPicker>(editar, "Ciudad").SelectedItem));
            Elegir("Departamento", "VALLE DEL CAUCA");
            Assert.Equal(new[] { "CALI" }, EnUi(() => Campo<BorderlessPicker>(editar, "Ciudad").ItemsSource.Cast<string>().ToArray()));
            Elegir("Ciudad", "CALI");
            Elegir("Estrato", "3");
            Elegir("Componente1", "Carrera");
            Escribir(Campo<Entry>(editar, "Componente2"), "9");
            Elegir("Componente3", "Norte");
            Escribir(Campo<Entry>(editar, "Componente6"), "3");
            Escribir(Campo<Entry>(editar, "Componente10"), "15");
            Elegir("Componente11", "Apartamento");
            Escribir(Campo<Entry>(editar, "Componente12"), "201");
            // The composed text turns Carrera into CR, Norte into N and Apartamento into AP.
            // Separators and spaces stay even where optional components are blank, so the exact
            // spacing is asserted.
            var texto = EnUi(() => Campo<Entry>(editar, "txtDireccion").Text);
            Assert.Equal("CR 9 N  # 3   - 15 AP 201", texto);
            Pulsar(Boton(editar, "Guardar"));
            Assert.Equal("Dirección actualizada", Mensaje().titulo);
            Assert.Equal(texto, Fila("direccion"));
            var persona = Almacen()["personas"][0];
            Assert.Equal((texto, "CALI", "3"), ((string)persona["DireccionPersonal"], (string)persona["CiudadDireccion"], (string)persona["Estrato"]));
            // The third component is stored as its abbreviation inside ComponentesDireccion.
            Assert.Equal("N", (string)persona["ComponentesDireccion"]["personadirecciontercercomponente"]);
            Abrir();
            // After the relaunch, the barrio row shows the chosen city.
            Assert.Equal("CALI", Fila("barrio"));
        }
    }
}
