/*
 * Builds the home screen, which greets the user by time of day and shows one pinned identity card
 * chosen from the person's roles. OnAppearing decides what to show: with no saved pinned pass it
 * hides the card and shows the pin prompt; otherwise it calls CargarDatosPersona once per page
 * instance. CargarDatosPersona reads the person JSON held in Persona.InfoPersona, picks a stored
 * card position from the local database and passes both to GenerarCarnet. GenerarCarnet builds one
 * card per entry in the student, administrative, teacher and graduate arrays, in that order, and
 * binds the chosen card to CarnetPrincipal. The constructor blanks a large set of static
 * properties, and OnMarcoTapped copies the pinned card into them before opening the zoomed card
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using carnetdigital.Models;
using carnetdigital.Popup;
using Lottie.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InicioPage : ContentPage
    {
        /// <summary>
        /// Backing field of the private cargainicial property, which OnAppearing reads to decide
        /// whether CargarDatosPersona runs.
        /// </summary>
        bool Cargainicial;
        string _saludo;
        string _nombre;
        int _fijado;
        /// <summary>
        /// Bindable greeting text. The setter compares with ordinal equality and raises
        /// PropertyChanged only on a real change, so assigning the same greeting again does not
        /// notify bindings.
        /// </summary>
        public string saludo { get => _saludo;
            set
            {
                if (string.Equals(_saludo, value, StringComparison.Ordinal))
                    return;

                _saludo = value;
                OnPropertyChanged(nameof(saludo));
            }
        }
        /// <summary>
        /// Display name built from the first name and first surname. OnAppearing treats a null
        /// value here as the sign that the name has not been loaded yet.
        /// </summary>
        public string nombre { get => _nombre;
            set
            {
                if (string.Equals(_nombre, value, StringComparison.Ordinal))
                    return;

                _nombre = value;
                OnPropertyChanged(nameof(nombre));
            }
        }
        /// <summary>
        /// Uses the same change-only notification as saludo, comparing the ints with ==.
        /// </summary>
        public int fijado { get => _fijado;
            set
            {
                if (_fijado == value)
                    return;

                _fijado = value;
                OnPropertyChanged(nameof(fijado));
            }
        }

        /// <summary>
        /// Static, so it outlives a single page instance. OnAppearing sets it once the pinned card
        /// has been handled and skips the load while it is true. Each new InicioPage resets it to
        /// false.
        /// </summary>
        public static bool CargoPrincipal { get; set; }

        /// <summary>
        /// Card that GenerarCarnet selected for display, which OnMarcoTapped reads. The constructor
        /// starts it as an empty InfoCarouselCarnets so the tap handler has an object to read
        /// before any card is generated.
        /// </summary>
        public static InfoCarouselCarnets paseFijado { get; set; }
        /// <summary>
        /// These static strings mirror the display fields of InfoCarouselCarnets one for one and
        /// are shared by every InicioPage instance. They are filled from paseFijado only when the
        /// card frame is tapped.
        /// </summary>
        public static string numeroIdentificacion { get; set; }
        public static string tipoIdentificacion { get; set; }
        public static string Nombre { get; set; }
        public static string Iniciales { get; set; }
        public static string Correo { get; set; }
        public static string ProfesionPrograma { get; set; }
        public static string FacultadDepartamento { get; set; }
        public static string EstadoEstudiante { get; set; }
        public static string FotoUrl { get; set; }
        public static string ProfesionalEn { get; set; }
        public static string fuenteTamano { get; set; }
        public static string fuenteRol { get; set; }
        public static string rol { get; set; }
        public static string imagenLogo { get; set; }
        public static string colorRol { get; set; }
        public static string visibleTexto { get; set; }
        public static string visibleImagen { get; set; }
        public static string colorSuperior { get; set; }
        public static string colorImagen { get; set; }
        public static string colorInferior { get; set; }
        public static string colorLateral { get; set; }
        public static string colorProfesion { get; set; }
        public static string colorFacultad { get; set; }
        public static string colorEstado { get; set; }
        public static string colorTexto { get; set; }
        public static string colorNombre { get; set; }
        public static string colorNumeroIdentificacion { get; set; }
        public static string Visible { get; set; }
        /// <summary>
        /// Private notifying wrapper over Cargainicial. OnAppearing reads it and sets it to false
        /// after the first load.
        /// </summary>
        bool cargainicial { get => Cargainicial;
            set
            {
                if (Cargainicial == value)
                    return;

                Cargainicial = value;
                OnPropertyChanged(nameof(cargainicial));
            }
        }

        public InicioPage()
        {
            // Every shared static is reset to an empty value, so data from an earlier InicioPage
            // instance does not remain in place before a card is loaded.
            paseFijado = new InfoCarouselCarnets();
            numeroIdentificacion = "";
            colorEstado = "";
            tipoIdentificacion = "";
            Nombre = "";
            Iniciales = "";
            Correo = "";
            ProfesionPrograma = "";
            FacultadDepartamento = "";
            EstadoEstudiante = "";
            FotoUrl = "";
            ProfesionalEn = "";
            fuenteTamano = "";
            fuenteRol = "";
            rol = "";
            imagenLogo = "";
            colorRol = "";
            visibleTexto = "";
            visibleImagen = "";
            colorSuperior = "";
            colorImagen = "";
            colorInferior = "";
            colorLateral = "";
            colorProfesion = "";
            colorFacultad = "";
            colorTexto = "";
            colorNombre = "";
            colorNumeroIdentificacion = "";
            Visible = "";
            // The greeting is computed only here, so it does not change if the page stays open
            // across 12:00 or 18:00.
            this.saludo = horaaletra(DateTime.Now.ToString("HH:mm"));
            // Resetting the static flag makes the first OnAppearing of this new instance load the
            // pinned card again.
            CargoPrincipal = false;
            InitializeComponent();
        }
        /// <summary>
        /// Maps a time to a greeting by its hour: 06–11 gives morning, 12–17 gives afternoon, and
        /// anything else (18–23 and 00–05) gives night. Example: "05:59" parses to hour 5, fails
        /// both ranges and gives the night greeting, while "12:00" gives the afternoon one.
        /// </summary>
        private string horaaletra(string time)
        {
            // ParseExact with "HH:mm" accepts only a 24-hour time with a two-digit hour and
            // minute. Any other shape throws FormatException.
            DateTime TIME = DateTime.ParseExact(time, "HH:mm", CultureInfo.InvariantCulture);
            if (TIME.Hour >= 6 && TIME.Hour < 12)
            { return "Buen dia 🌥"; }
            else if (TIME.Hour >= 12 && TIME.Hour < 18)
            { return "Buenas tardes ☀"; }
            else
            { return "Buenas noches 🌙"; }
        }
        /// <summary>
        /// Tap handler for the pinned card frame. It copies every display field of paseFijado into
        /// the static properties first and only then pushes the CarnetZoom popup, so the statics
        /// already hold the pinned card's values when the popup is created. Before any card is
        /// generated, paseFijado is the empty object from the constructor.
        /// </summary>
        void OnMarcoTapped(System.Object sender, System.EventArgs e)
        {
            numeroIdentificacion = paseFijado.numeroIdentificacion;
            colorEstado = paseFijado.colorEstado;
            tipoIdentificacion = paseFijado.tipoIdentificacion;
            Nombre = paseFijado.Nombre;
            Iniciales = paseFijado.Iniciales;
            Correo = paseFijado.Correo;
            ProfesionPrograma = paseFijado.ProfesionPrograma;
            FacultadDepartamento = paseFijado.FacultadDepartamento;
            EstadoEstudiante = paseFijado.EstadoEstudiante;
            FotoUrl = paseFijado.FotoUrl;
            ProfesionalEn = paseFijado.ProfesionalEn;
            fuenteTamano = paseFijado.fuenteTamano;
            fuenteRol = paseFijado.fuenteRol;
            rol = paseFijado.rol;
            imagenLogo = paseFijado.imagenLogo;
            colorRol = paseFijado.colorRol;
            visibleTexto = paseFijado.visibleTexto;
            visibleImagen = paseFijado.visibleImagen;
            colorSuperior = paseFijado.colorSuperior;
            colorImagen = paseFijado.colorImagen;
            colorInferior = paseFijado.colorInferior;
            colorLateral = paseFijado.colorLateral;
            colorProfesion = paseFijado.colorProfesion;
            colorFacultad = paseFijado.colorFacultad;
            colorTexto = paseFijado.colorTexto;
            colorNombre = paseFijado.colorNombre;
            colorNumeroIdentificacion = paseFijado.colorNumeroIdentificacion;
            Visible = paseFijado.Visible;
            // PushAsync is not awaited, so the handler returns while the animated push is still
            // running.
            PopupNavigation.Instance.PushAsync(new CarnetZoom(), true);
        }
        /// <summary>
        /// Loads the person's cards when online. Control moves to VerificarConexionPage in three
        /// ways: offline with no argument, missing person data with (0, true), and any other
        /// exception with (0).
        /// </summary>
        void CargarDatosPersona()
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    JObject InfoPersona = Persona.InfoPersona;
                    // A null Persona.InfoPersona is turned into an exception whose message carries
                    // the "API" marker that the catch block looks for.
                    if (InfoPersona == null)
                        throw new Exception("API");
                    // The name is formed from the proper-cased first name and first surname; for
                    // example, "MARIA" and "GOMEZ" give "Maria Gomez". A null value in either
                    // makes ToProper throw, and the catch then routes to VerificarConexionPage(0).
                    nombre = ToProper((string)InfoPersona["Data"]["PersonaPrimerNombre"]) + " " + ToProper((string)InfoPersona["Data"]["PersonaPrimerApellido"]);
                    // Only the first saved PasePrincipal is used. Its Posicion is reused only when
                    // the JSON saved with it is identical to the current person JSON, because the
                    // index refers to the card order built from that exact data. Any difference
                    // falls back to card 0.
                    if (App.Database.GetPasePrincipalList().Count > 0)
                    {
                        List<PasePrincipal> PasePrincipalList = App.Database.GetPasePrincipalList();
                        if (PasePrincipalList.ElementAt(0).jsonCarnets.Equals(InfoPersona.ToString()))
                        {
                            // Posicion is stored as text. A non-numeric value throws
                            // FormatException, and an index past the number of cards makes
                            // ElementAt in GenerarCarnet throw. Both cases end in
                            // VerificarConexionPage(0).
                            GenerarCarnet(InfoPersona, int.Parse(PasePrincipalList.ElementAt(0).Posicion));
                        }
                        else
                        {
                            GenerarCarnet(InfoPersona, 0);
                        }
                    }
                    else
                    {
                        GenerarCarnet(InfoPersona, 0);
                    }
                }
                else
                {
                    Application.Current.MainPage = new VerificarConexionPage();
                }
            }
            catch (Exception ex)
            {
                // The choice rests on the message text, so any exception whose message contains
                // "API" takes the (0, true) path, not only the one thrown above.
                if (ex.Message.Contains("API"))
                {
                    Application.Current.MainPage = new VerificarConexionPage(0, true);
                }
                else
                {
                    Application.Current.MainPage = new VerificarConexionPage(0);
                }
            }
        }

        /// <summary>
        /// Builds one InfoCarouselCarnets per role entry and shows the one at PosicionPreferido.
        /// Cards are appended in a fixed order (students, administrative, teachers, graduates), so
        /// the position index only has meaning against that order. With no entries at all, the
        /// collection is empty and ElementAt throws ArgumentOutOfRangeException, which propagates
        /// to the caller.
        /// </summary>
        void GenerarCarnet(JObject InfoPersona, int PosicionPreferido)
        {
            // These locals hide the static properties of the same names, so assignments inside
            // this method never change the shared statics.
            string Iniciales;
            string colorImagen;
            string visibleImagen;
            string visibleTexto;
            ObservableCollection<InfoCarouselCarnets> CarouselItems = new ObservableCollection<InfoCarouselCarnets>();
            // Each role flag is read as a string and converted. A missing value gives false, while
            // text other than a boolean literal throws FormatException.
            bool estadoEgresado = Convert.ToBoolean((string)InfoPersona["Data"]["estadoEgresado"]);
            bool estadoEstudiante = Convert.ToBoolean((string)InfoPersona["Data"]["estadoEstudiante"]);
            bool estadoAdmin = Convert.ToBoolean((string)InfoPersona["Data"]["estadoAdmin"]);
            bool estadoDocente = Convert.ToBoolean((string)InfoPersona["Data"]["estadoDocente"]);
            // The document type abbreviation is used only on administrative and teacher cards.
            // Student and graduate cards show the code label "Cód." instead.
            string tipoIdentificacion = (string)InfoPersona["Data"]["TipoDocumentoAbreviatura"];
            // The initials take the first character of the first name and the first surname. An
            // empty name gives a blank in its place.
            Iniciales = InfoPersona["Data"]["PersonaPrimerNombre"].ToString().PadRight(1).Substring(0, 1) + InfoPersona["Data"]["PersonaPrimerApellido"].ToString().PadRight(1).Substring(0, 1);
            // Starting with empty arrays lets each loop below run zero times for a role whose flag
            // is false, even if the JSON carries data for that role.
            JArray dataEgresado = new JArray();
            JArray dataEstudiante = new JArray();
            JArray dataAdmin = new JArray();
            JArray dataDocente = new JArray();
            if (estadoEgresado)
            {
                // Each array is read only when its flag is set. A true flag with no matching key
                // yields null, and the Count in the matching loop then throws.
                dataEgresado = (JArray)InfoPersona["Data"]["dataEgresado"];

            }
            if (estadoEstudiante)
            {
                dataEstudiante = (JArray)InfoPersona["Data"]["dataEstudiante"];

            }
            if (estadoAdmin)
            {
                dataAdmin = (JArray)InfoPersona["Data"]["dataAdmin"];

            }
            if (estadoDocente)
            {
                dataDocente = (JArray)InfoPersona["Data"]["dataDocente"];
            }
            // Builds student cards, one per entry in array order, all with the same fixed palette.
            for (int i = 0; i < dataEstudiante.Count; i++)
            {
                JObject jsonEstudiante = (JObject)dataEstudiante[i];
                string Codigo = jsonEstudiante["Estudiantecodigo"].Value<string>();
                string Nombre = jsonEstudiante["Nombre"].Value<string>();
                string Correo = jsonEstudiante["Correo"].Value<string>();
                string Programa = jsonEstudiante["Programanombre"].Value<string>();
                string Facultad = jsonEstudiante["Facultadnombre"].Value<string>();
                string photoUrl = jsonEstudiante["Fotoruta"].Value<string>();
                string estado = jsonEstudiante["Estado"].Value<string>();
                string colorEstado="";
                // Only the exact uppercase text "INACTIVO" gives the red status color. Every other
                // value, including an empty or null status, gives green.
                if(estado == "INACTIVO")
                {
                    colorEstado = "Red";
                }
                else
                {
                    colorEstado = "#36AE51";
                }
                // With an empty photo path, the card shows the initials on a frame colored
                // CarouselCarnets.colorFrame; with a path, it shows the image on white. Visibility
                // is passed as the strings "true" and "false". A null path is not equal to "" and
                // takes the image branch.
                if (photoUrl == "")
                {
                    colorImagen = CarouselCarnets.colorFrame;
                    visibleImagen = "false";
                    visibleTexto = "true";
                }
                else
                {
                    colorImagen = "#FFFFFF";
                    visibleImagen = "true";
                    visibleTexto = "false";
                }
                // The initials come from the person data, not from the entry, so every card of the
                // person shows the same two letters.
                InfoCarouselCarnets infoCarnetEstudiante = new InfoCarouselCarnets
                {
                    Iniciales = Iniciales,
                    colorImagen = colorImagen,
                    visibleImagen = visibleImagen,
                    visibleTexto = visibleTexto,
                    numeroIdentificacion = Codigo,
                    Nombre = ToProper(Nombre),
                    tipoIdentificacion = "Cód.",
                    Correo = Correo,
                    ProfesionPrograma = ToProper(Programa),
                    FacultadDepartamento = "FAC. DE " + Facultad,
                    fuenteTamano = "4",
                    FotoUrl = photoUrl,
                    EstadoEstudiante = estado,
                    colorNombre = "#000000",
                    colorSuperior = "#EDB804",
                    colorInferior = "#FFFFFF",
                    colorFacultad = "#000000",
                    colorLateral = "#2A2A2A",
                    colorEstado = colorEstado,
                    colorRol = "White",
                    imagenLogo = "logoLorrenia.svg",
                    rol = "ESTUDIANTE",
                    fuenteRol = "28",
                    translationX = "138",
                    translationY = "-200",
                    colorTexto = "#000000",
                    colorNumeroIdentificacion = "#000000",
                    Visible = "true",
                    CarouselItem = new Carnets()
                };
                CarouselItems.Add(infoCarnetEstudiante);
            }
            // Builds administrative cards, one per entry, showing the document number and document
            // type instead of a student code.
            for (var i = 0; i < dataAdmin.Count; i++)
            {
                JObject UserInfo = (JObject)dataAdmin[i];
                string Codigo = UserInfo["Numerodocumento"].Value<string>();
                string Nombre = UserInfo["Nombre"].Value<string>();
                string Correo = UserInfo["Correo"].Value<string>();
                string Cargo = UserInfo["Cargo"].Value<string>();
                string Estructura = UserInfo["Estructura"].Value<string>();
                string photoUrl = UserInfo["Fotoruta"].Value<string>();
                string colorSup;
                string colorInf;
                string colorLat;
                string colorNombre;
                string colorTexto;
                string imagenLogo;
                string colorRol;
                // Users whose Login.Personaid is one of a fixed set of eight identifiers get a
                // dark palette with a white logo and black role text; every other user gets the
                // blue palette. The test reads the session's identifier, not the entry being
                // built, so all administrative cards of one session share one palette.
                if (Login.Personaid == "169972" || Login.Personaid == "176723" || Login.Personaid == "187323" || Login.Personaid == "106983" || Login.Personaid == "109437" || Login.Personaid =="170741" || Login.Personaid == "174628" || Login.Personaid=="81820")
                {
                    colorSup = "#222222";
                    colorInf = "#2A2A2A";
                    colorLat = "#EDB804";
                    colorNombre = "#EDB804 ";
                    colorTexto = "#FFFFFF";
                    imagenLogo = "logoLorreniaBlanco.svg";
                    colorRol = "Black";

                }
                else
                {
                    colorSup = "#6680B4";
                    colorInf = "#FFFFFF";
                    colorNombre = "#FFFFFF";
                    colorLat = "#3A5385";
                    colorTexto = "#000000";
                    imagenLogo = "logoLorrenia.svg";
                    colorRol = "White";
                }
                if (photoUrl == "")
                {
                    colorImagen = CarouselCarnets.colorFrame;
                    visibleImagen = "false";
                    visibleTexto = "true";
                }
                else
                {
                    colorImagen = "#FFFFFF";
                    visibleImagen = "true";
                    visibleTexto = "false";
                }
                InfoCarouselCarnets infoCarnetAdministrativo = new InfoCarouselCarnets
                {
                    Iniciales = Iniciales,
                    colorImagen = colorImagen,
                    visibleImagen = visibleImagen,
                    visibleTexto = visibleTexto,
                    numeroIdentificacion = Codigo,
                    Nombre = ToProper(Nombre),
                    tipoIdentificacion = tipoIdentificacion,
                    Correo = Correo,
                    ProfesionPrograma = ToProper(Cargo),
                    FacultadDepartamento = ToProper(Estructura),
                    FotoUrl = photoUrl,
                    colorSuperior = colorSup,
                    colorInferior = colorInf,
                    fuenteTamano = "4",
                    colorLateral = colorLat,
                    colorFacultad = "#FFFFFF",
                    colorTexto = colorTexto,
                    colorRol = colorRol,
                    rol = "ADMINISTRATIVO",
                    imagenLogo = imagenLogo,
                    fuenteRol = "28",
                    translationX = "138",
                    translationY = "-200",
                    colorNombre = colorNombre,
                    colorNumeroIdentificacion = "#FFFFFF",
                    Visible = "false",
                    CarouselItem = new Carnets()
                };
                CarouselItems.Add(infoCarnetAdministrativo);
            }
            // Teacher cards use one fixed red-and-white palette and translation values of their
            // own, unlike the other roles.
            for (var i = 0; i < dataDocente.Count; i++)
            {
                JObject UserInfo = (JObject)dataDocente[i];
                string Codigo = UserInfo["Numerodocumento"].Value<string>();
                string Nombre = UserInfo["Nombre"].Value<string>();
                string Correo = UserInfo["Correo"].Value<string>();
                string Cargo = UserInfo["Cargo"].Value<string>();
                string Estructura = UserInfo["Estructura"].Value<string>();
                string photoUrl = UserInfo["Fotoruta"].Value<string>();
                string colorSuperior = "#96090D";
                string colorInferior = "#FFFFFF";
                string colorLateral = "#400506";
                string colorNombre = "#FFFFFF";
                string colorTexto = "#000000";
                string imagenLogo = "logoLorrenia.svg";
                string colorRol = "White";
                if (photoUrl == "")
                {
                    colorImagen = CarouselCarnets.colorFrame;
                    visibleImagen = "false";
                    visibleTexto = "true";
                }
                else
                {
                    colorImagen = "#FFFFFF";
                    visibleImagen = "true";
                    visibleTexto = "false";
                }
                InfoCarouselCarnets infoCarnetDocente = new InfoCarouselCarnets
                {
                    Iniciales = Iniciales,
                    colorImagen = colorImagen,
                    visibleImagen = visibleImagen,
                    visibleTexto = visibleTexto,
                    numeroIdentificacion = Codigo,
                    Nombre = ToProper(Nombre),
                    tipoIdentificacion = tipoIdentificacion,
                    Correo = Correo,
                    ProfesionPrograma = ToProper(Cargo),
                    FacultadDepartamento = ToProper(Estructura),
                    FotoUrl = photoUrl,
                    colorSuperior = colorSuperior,
                    colorInferior = colorInferior,
                    fuenteTamano = "4",
                    colorLateral = colorLateral,
                    colorFacultad = "#FFFFFF",
                    colorTexto = colorTexto,
                    colorRol = colorRol,
                    rol = "DOCENTE",
                    imagenLogo = imagenLogo,
                    fuenteRol = "28",
                    translationX = "115",
                    translationY = "-180",
                    colorNombre = colorNombre,
                    colorNumeroIdentificacion = "#FFFFFF",
                    Visible = "false",
                    CarouselItem = new Carnets()
                };
                CarouselItems.Add(infoCarnetDocente);
            }
            // Graduate cards come last in the order. The program name is proper-cased and split
            // into words so InformacionPrograma can separate a degree prefix from the program's
            // own name.
            for (int i = 0; i < dataEgresado.Count; i++)
            {
                JObject jsonEstudiante = (JObject)dataEgresado[i];
                string Codigo = jsonEstudiante["Estudiantecodigo"].Value<string>();
                string Nombre = jsonEstudiante["Nombre"].Value<string>();
                string Correo = jsonEstudiante["Correo"].Value<string>();
                string Programa = jsonEstudiante["Programanombre"].Value<string>();
                string Facultad = jsonEstudiante["Facultadnombre"].Value<string>();
                string photoUrl = jsonEstudiante["Fotoruta"].Value<string>();
                string colorSuperior = "#2A2A2A";
                string colorInferior = "#FFFFFF";
                string colorLateral = "#96090D";
                string colorNombre = "#EDB804";
                string colorRol = "White";
                string[] Words2 = ToProper(Programa).Split(' ');
                // Example: "TECNOLOGIA EN SISTEMAS" becomes "Tecnologia En Sistemas", and the
                // tuple is ("Tecnólogo en ", "Sistemas").
                var txtProfesion = InformacionPrograma(Words2, ToProper(Programa));
                if (photoUrl == "")
                {
                    colorImagen = CarouselCarnets.colorFrame;
                    visibleImagen = "false";
                    visibleTexto = "true";
                }
                else
                {
                    colorImagen = "#FFFFFF";
                    visibleImagen = "true";
                    visibleTexto = "false";
                }
                // This card places its fields in a layout of its own: the prefix goes to
                // ProfesionalEn, the remaining program name to Nombre, the person's name to
                // ProfesionPrograma and the faculty text to Correo. Its fuenteTamano is "14"
                // instead of "4".
                InfoCarouselCarnets infoCarnetEstudiante = new InfoCarouselCarnets
                {
                    Iniciales = Iniciales,
                    colorImagen = colorImagen,
                    visibleImagen = visibleImagen,
                    visibleTexto = visibleTexto,
                    numeroIdentificacion = Codigo,
                    ProfesionalEn = ToProper(txtProfesion.Item1),
                    Nombre = ToProper(txtProfesion.Item2),
                    Correo = "FAC. DE " + Facultad,
                    tipoIdentificacion = "Cód.",
                    ProfesionPrograma = ToProper(Nombre),
                    FacultadDepartamento = ToProper(Correo),
                    FotoUrl = photoUrl,
                    colorSuperior = colorSuperior,
                    colorInferior = colorInferior,
                    colorLateral = colorLateral,
                    fuenteTamano = "14",
                    rol = "EGRESADO",
                    fuenteRol = "28",
                    imagenLogo = "logoLorrenia.svg",
                    translationX = "129",
                    translationY = "-200",
                    colorNombre = colorNombre,
                    colorFacultad = "DarkGray",
                    colorRol = colorRol,
                    colorTexto = "#000000",
                    colorNumeroIdentificacion = "#FFFFFF",
                    Visible = "false",
                    CarouselItem = new Carnets()
                };
                CarouselItems.Add(infoCarnetEstudiante);
            }
            // paseFijado and the bound card are the same object, so the tap handler copies exactly
            // what CarnetPrincipal displays.
            paseFijado = CarouselItems.ElementAt(PosicionPreferido);
            CarnetPrincipal.BindingContext = CarouselItems.ElementAt(PosicionPreferido);
        }
        /// <summary>
        /// Splits a proper-cased program name into a degree prefix and the rest. Only names of
        /// three or more words are examined; shorter names, and longer ones with no known prefix,
        /// become "Profesional en " plus the whole name. Matching is on exact words, lists both
        /// accented and unaccented spellings, and relies on ToProper having turned "EN" into "En".
        /// </summary>
        Tuple<string, string> InformacionPrograma(string[] Words, string NombrePrograma)
        {
            string Profesion = "";
            string NombresPrograma = "";
            if (Words.Length >= 3)
            {
                if (Words[0] == "Tecnología" && Words[1] == "En")
                {
                    Profesion = "Tecnólogo en ";
                    // Replace removes every occurrence of the prefix with its trailing space, not
                    // only the leading one, so a name that repeats the prefix later loses that
                    // part too.
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Tecnologia" && Words[1] == "En")
                {
                    Profesion = "Tecnólogo en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Especialización" && Words[1] == "En")
                {
                    Profesion = "Especialización en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Especializacion" && Words[1] == "En")
                {
                    Profesion = "Especialización en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Maestría" && Words[1] == "En")
                {
                    Profesion = "Maestría en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Maestria" && Words[1] == "En")
                {
                    Profesion = "Maestría en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Tecnico" && Words[1] == "En")
                {
                    // The unaccented "Tecnico" keeps an unaccented label, while the other
                    // unaccented spellings map to the accented form.
                    Profesion = "Tecnico en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Técnico" && Words[1] == "En")
                {
                    Profesion = "Técnico en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Técnica" && Words[1] == "Profesional" && Words[2] == "En")
                {
                    Profesion = "Técnica Profesional en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " " + Words[2] + " ", "");
                }
                else if (Words[0] == "Técnico" && Words[1] == "Laboral" && Words[2] == "En")
                {
                    Profesion = "Técnico Laboral en ";
                    NombresPrograma = NombrePrograma.Replace(Words[0] + " " + Words[1] + " " + Words[2] + " ", "");
                }
                else
                {
                    Profesion = "Profesional en ";
                    NombresPrograma = NombrePrograma;
                }
            }
            else
            {
                Profesion = "Profesional en ";
                NombresPrograma = NombrePrograma;
            }
            var informacion = Tuple.Create<string, string>(Profesion, NombresPrograma); ;
            return informacion;
        }
        /// <summary>
        /// Capitalizes the first letter of each space-separated word and lowercases the rest,
        /// joining words with single spaces. Example: "JUAN  PEREZ" splits into "JUAN", "" and
        /// "PEREZ"; the empty word adds nothing, giving "Juan Perez". A trailing space in the input
        /// leaves a trailing space in the result, an empty string gives an empty string, and null
        /// throws NullReferenceException.
        /// </summary>
        public static string ToProper(string str)
        {
            string nombreP = "";
            string[] words = str.Split(' ');
            for (int i = 0; i <= words.Length - 1; i++)
            {
                string cadena = words[i];
                for (int x = 0; x <= cadena.Length - 1; x++)
                {
                    if (x == 0)
                    {
                        nombreP = nombreP + Char.ToUpper(cadena[x]);
                    }
                    else
                    {
                        nombreP = string.Concat(nombreP, Char.ToLower(cadena[x]));
                    }
                    // A space is appended only after the last character of a non-empty word that
                    // is not the final word, which is why empty words from repeated spaces
                    // collapse.
                    if (i != words.Length - 1 && x == cadena.Length - 1)
                        nombreP = nombreP + " ";
                }
            }
            return nombreP;
        }
        /// <summary>
        /// Runs on each appearance. Offline, the page is replaced with VerificarConexionPage(0).
        /// Online, the database decides between two states: with no saved pinned pass, the card is
        /// hidden and the pin prompt is shown; otherwise, the pinned card is loaded once, guarded
        /// by the static CargoPrincipal.
        /// </summary>
        protected override void OnAppearing()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                if (App.Database.GetPasePrincipalList().Count == 0)
                {
                    Carnet.IsVisible = false;
                    fijarPase.IsVisible = true;
                    try
                    {
                        // The name is fetched only while it is still null, so returning to the
                        // page does not rebuild it. A missing Persona.InfoPersona routes to the
                        // (0, true) variant.
                        if (nombre == null)
                        {
                            JObject InfoPersona = Persona.InfoPersona;
                            if (InfoPersona == null)
                                throw new Exception("API");
                            nombre = ToProper((string)InfoPersona["Data"]["PersonaPrimerNombre"]) + " " + ToProper((string)InfoPersona["Data"]["PersonaPrimerApellido"]);

                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("API"))
                        {
                            Application.Current.MainPage = new VerificarConexionPage(0, true);
                        }
                        else
                        {
                            Application.Current.MainPage = new VerificarConexionPage(0);
                        }
                    }
                }
                else
                {
                    // Once this branch has run, CargoPrincipal stays true, so later appearances
                    // keep the current card and skip reloading. It is set to true even when
                    // CargarDatosPersona fell back to VerificarConexionPage, because that method
                    // handles its own exceptions.
                    if (!CargoPrincipal)
                    {
                        fijarPase.IsVisible = false;
                        Carnet.IsVisible = true;
                        // The pin button is disabled and given the pinned text and icon, because a
                        // saved pinned pass already exists in this branch.
                        botonFIjarDesfijar.IsEnabled = false;
                        botonFIjarDesfijar.Text = "Pase Fijado";
                        botonFIjarDesfijar.ImageSource = "fijado";
                        if (!cargainicial)
                        {
                            CargarDatosPersona();

                        }
                        cargainicial = false;
                        CargoPrincipal = true;
                    }
                }

            }
            else
            {
                Application.Current.MainPage = new VerificarConexionPage(0);
            }
        }
    }
}
