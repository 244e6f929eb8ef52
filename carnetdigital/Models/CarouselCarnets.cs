/*
 * Builds the set of identity cards shown in a carousel for the logged-in person. The parameterless
 * constructor fetches that person's record, reads four role flags, and walks the entry array of
 * each role that is set. Each entry yields one card plus one program-or-title name and one role
 * name in two parallel lists, in the order students, administrative staff, teachers, graduates.
 * Each card gets its own view whose binding context is the card itself, and the finished
 * collection is published through the static lista, which AddIndicatorViews later reads to draw
 * one indicator per card. ToProper and InformacionPrograma format the names and split graduate
 * program titles.
 */
using carnetdigital.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace carnetdigital.Models
{
    /// <summary>
    /// The PropertyChanged weaver adds change notification to the instance property setters; the
    /// static members below are shared by every instance and raise no notification.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class CarouselCarnets
    {
        /// <summary>
        /// Parallel to the cards: entry i holds the program or job title of card i, so it must be
        /// appended once per card and in the same order.
        /// </summary>
        public static List<string> NombresCarreras { get; set; } = new List<string>();
        /// <summary>
        /// Parallel to the cards and to NombresCarreras: entry i is the role of card i in proper
        /// case, such as "Estudiante".
        /// </summary>
        public static List<string> NombresRol { get; set; } = new List<string>();

        /// <summary>
        /// Cards built by this instance; after a successful build lista refers to this same
        /// collection.
        /// </summary>
        public ObservableCollection<InfoCarouselCarnets> InfoCarouselCarnet { get; set; }
        /// <summary>
        /// Shared card collection read by AddIndicatorViews; each parameterless construction
        /// replaces it.
        /// </summary>
        public static ObservableCollection<InfoCarouselCarnets> lista { get; set; }
        /// <summary>
        /// Whole person record as returned by the lookup, kept for other readers; null when the
        /// lookup gave nothing.
        /// </summary>
        public static JObject CarouselCarnetsData { get; set; }
        public int PositionIndex { get; set; }
        /// <summary>
        /// Random background colour, as hex text, used behind the initials on any card without a
        /// photo; one colour is shared by all cards of a build.
        /// </summary>
        public static String colorFrame { get; set; }
        /// <summary>
        /// Ends up holding the email of the last entry processed, so a graduate's email wins when
        /// several roles are present.
        /// </summary>
        public static String usuarionombre { get; set; }

        public CarouselCarnets(StackLayout indicatorContainer)
        {
            // Only stores the container and builds no cards, so lista must already hold cards from
            // an earlier parameterless construction before AddIndicatorViews is called on this
            // object.
            _indicatorContainer = indicatorContainer;
        }
        public CarouselCarnets()
        {
            // Any failure inside, including the null record, a missing field or an unparsable
            // flag, is caught; the cards and name lists are then left empty, like lista.
            try
            {
                colorFrame = "";
                Random random = new Random();
                // Next's upper bound is exclusive, so the value is 0 to 360 and the hue spans 0 to
                // 1; for example 180 gives a hue of 0.5.
                double hue = random.Next(0, 361) / 360.0;
                // Saturation and lightness stay fixed, so only the hue changes from one build to
                // the next.
                double saturation = 0.5;
                double luminosity = 0.31;
                Color randomRgbColor = Color.FromHsla(hue, saturation, luminosity);
                colorFrame = randomRgbColor.ToHex();
                // Fresh lists replace the shared ones, so the names match only the cards of the
                // latest build.
                NombresCarreras = new List<String>();
                NombresRol = new List<String>();
                Persona persona = new Persona();
                // Relies on Login.Personaid having been set by the login flow before this runs.
                JObject infoPersona = persona.ConsultarPersona(Login.Personaid);
                CarouselCarnetsData = infoPersona;
                InfoCarouselCarnet = new ObservableCollection<InfoCarouselCarnets>();
                // lista is emptied here, before any card is read, so a failure after this point
                // leaves no cards from an earlier build visible.
                lista = new ObservableCollection<InfoCarouselCarnets>();
                if (infoPersona == null)
                {
                    // Turns an empty lookup into an exception so the catch block below clears the
                    // partial state.
                    throw new Exception("API");
                }

                // Takes the first character of the first name and of the first surname, for
                // example "Ana" and "Ruiz" give "AR". An empty name gives a blank in its place.
                string PersonaInicales = infoPersona["Data"]["PersonaPrimerNombre"].ToString().PadRight(1).Substring(0, 1) + infoPersona["Data"]["PersonaPrimerApellido"].ToString().PadRight(1).Substring(0, 1);
                // A missing flag casts to a null string, which converts to false; text other than
                // true or false in any letter case throws and ends in the catch block.
                bool egresado = Convert.ToBoolean((string)infoPersona["Data"]["estadoEgresado"]);
                bool estudiante = Convert.ToBoolean((string)infoPersona["Data"]["estadoEstudiante"]);
                bool admin = Convert.ToBoolean((string)infoPersona["Data"]["estadoAdmin"]);
                bool docente = Convert.ToBoolean((string)infoPersona["Data"]["estadoDocente"]);
                string tipoDocumentoIdentidad = (string)infoPersona["Data"]["TipoDocumentoAbreviatura"];

                // Empty arrays make the loops below run zero times for any role whose flag is
                // false. A true flag with no matching array casts to null, and the loop's Count
                // call then throws into the catch block.
                var dataEgresados = new JArray();
                var dataEstudiantes = new JArray();
                var dataAdmins = new JArray();
                var dataDocentes = new JArray();
                if (egresado)
                {
                    dataEgresados = (JArray)infoPersona["Data"]["dataEgresado"];
                }
                if (estudiante)
                {
                    dataEstudiantes = (JArray)infoPersona["Data"]["dataEstudiante"];
                }
                if (admin)
                {
                    dataAdmins = (JArray)infoPersona["Data"]["dataAdmin"];
                }
                if (docente)
                {
                    dataDocentes = (JArray)infoPersona["Data"]["dataDocente"];
                }
                // One card per student entry, with the program name going to NombresCarreras.
                for (int i = 0; i < dataEstudiantes.Count; i++)
                {
                    JObject obj = (JObject)dataEstudiantes[i];
                    string numero = obj["Estudiantecodigo"].Value<string>();
                    string nombreEstudiante = obj["Nombre"].Value<string>();
                    string correoEstudiante = obj["Correo"].Value<string>();
                    string profEnEstudiante = obj["Programanombre"].Value<string>();
                    string FacDepartamentodelegradoEstudiante = obj["Facultadnombre"].Value<string>();
                    string FotoRutaEstudiante = obj["Fotoruta"].Value<string>();
                    string EstadoEstudiante = obj["Estado"].Value<string>();
                    string tamFuente = "4";
                    string ColorEstado = "";
                    String colorImagen = "";
                    String visibilityFoto = "";
                    String visibirityTexto = "";
                    usuarionombre = obj["Correo"].Value<string>();
                    NombresCarreras.Add(profEnEstudiante);
                    // For example ToProper("ESTUDIANTE") gives "Estudiante".
                    NombresRol.Add(CarouselCarnets.ToProper("ESTUDIANTE"));
                    // Only the exact text "INACTIVO" shows red; any other status, including an
                    // empty one, shows green.
                    if (EstadoEstudiante == "INACTIVO")
                    {
                        ColorEstado = "Red";
                    }
                    else
                    {
                        ColorEstado = "#36AE51";
                    }

                    // An empty photo path shows the initials on the random colour; any other path
                    // shows the photo on a white background.
                    if (FotoRutaEstudiante == "")
                    {
                        colorImagen = CarouselCarnets.colorFrame;
                        visibilityFoto = "false";
                        visibirityTexto = "true";

                    }
                    else
                    {
                        colorImagen = "#FFFFFF";
                        visibilityFoto = "true";
                        visibirityTexto = "false";
                    }
                    // Student cards use "Cód." as the ID type and prefix the faculty with "FAC. DE
                    // ", whose name is not re-cased. They are the only cards created with Visible
                    // set to "true".
                    InfoCarouselCarnets infoCarnet = new InfoCarouselCarnets
                    {
                        Iniciales = PersonaInicales,
                        colorImagen = colorImagen,
                        visibleImagen = visibilityFoto,
                        visibleTexto = visibirityTexto,
                        numeroIdentificacion = numero,
                        Nombre = CarouselCarnets.ToProper(nombreEstudiante),
                        tipoIdentificacion = "Cód.",
                        Correo = correoEstudiante,
                        ProfesionPrograma = CarouselCarnets.ToProper(profEnEstudiante),
                        FacultadDepartamento = "FAC. DE " + FacDepartamentodelegradoEstudiante,
                        fuenteTamano = tamFuente,
                        FotoUrl = FotoRutaEstudiante,
                        EstadoEstudiante = EstadoEstudiante,
                        colorNombre = "#000000",
                        colorSuperior = "#EDB804",
                        colorInferior = "#FFFFFF",
                        colorFacultad = "#000000",
                        colorLateral = "#2A2A2A",
                        colorEstado = ColorEstado,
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
                    InfoCarouselCarnet.Add(infoCarnet);
                }

                // Administrative cards take their number from the document number and their ID
                // type from the person record rather than a fixed "Cód.".
                for (int i = 0; i < dataAdmins.Count; i++)
                {
                    JObject obj = (JObject)dataAdmins[i];
                    string numero = obj["Numerodocumento"].Value<string>();
                    string nombreAdmin = obj["Nombre"].Value<string>();
                    string correoAdmin = obj["Correo"].Value<string>();
                    string cargo = obj["Cargo"].Value<string>();
                    string estructura = obj["Estructura"].Value<string>();
                    string FotoRutaAdmin = obj["Fotoruta"].Value<string>();
                    string colorImagen = "";
                    string visibilityFoto = "";
                    string visibirityTexto = "";
                    usuarionombre = obj["Correo"].Value<string>();
                    // For staff and teachers the job title, not a program, fills the career slot.
                    NombresCarreras.Add(cargo);
                    NombresRol.Add(CarouselCarnets.ToProper("ADMINISTRATIVO"));
                    string ColorFondoSuperior = "";
                    string ColorFondoInferior = "";
                    string ColorInferior = "";
                    string ColorLateral = "";
                    string ColorTextoFicha = "";
                    string ColorRol = "";
                    string imagenLogo = "";
                    // Logins with these person IDs get the dark colour scheme and the white logo
                    // variant; any other ID gets the blue scheme.
                    if (Login.Personaid == "169972" || Login.Personaid == "176723" || Login.Personaid == "187323" || Login.Personaid == "106983" || Login.Personaid == "109437" || Login.Personaid == "170741" || Login.Personaid == "174628" || Login.Personaid == "81820")
                    {
                        ColorFondoSuperior = "#222222";
                        ColorFondoInferior = "#2A2A2A";
                        ColorInferior = "#EDB804 ";
                        ColorLateral = "#EDB804";
                        imagenLogo = "logoLorreniaBlanco.svg";
                        ColorTextoFicha = "#FFFFFF";
                        ColorRol = "Black";
                    }
                    else
                    {
                        ColorFondoSuperior = "#6680B4";
                        ColorFondoInferior = "#FFFFFF";
                        ColorInferior = "#FFFFFF";
                        ColorLateral = "#3A5385";
                        imagenLogo = "logoLorrenia.svg";
                        ColorTextoFicha = "#000000";
                        ColorRol = "White";
                    }
                    if (FotoRutaAdmin == "")
                    {
                        colorImagen = CarouselCarnets.colorFrame;
                        visibilityFoto = "false";
                        visibirityTexto = "true";
                    }
                    else
                    {
                        colorImagen = "#FFFFFF";
                        visibilityFoto = "true";
                        visibirityTexto = "false";
                    }
                    InfoCarouselCarnets infoCarnet = new InfoCarouselCarnets
                    {
                        Iniciales = PersonaInicales,
                        colorImagen = colorImagen,
                        visibleImagen = visibilityFoto,
                        visibleTexto = visibirityTexto,
                        numeroIdentificacion = numero,
                        Nombre = CarouselCarnets.ToProper(nombreAdmin),
                        tipoIdentificacion = tipoDocumentoIdentidad,
                        Correo = correoAdmin,
                        ProfesionPrograma = CarouselCarnets.ToProper(cargo),
                        FacultadDepartamento = CarouselCarnets.ToProper(estructura),
                        FotoUrl = FotoRutaAdmin,
                        colorSuperior = ColorFondoSuperior,
                        colorInferior = ColorFondoInferior,
                        fuenteTamano = "4",
                        colorLateral = ColorLateral,
                        colorFacultad = "#FFFFFF",
                        colorTexto = ColorTextoFicha,
                        colorRol = ColorRol,
                        rol = "ADMINISTRATIVO",
                        imagenLogo = imagenLogo,
                        fuenteRol = "28",
                        translationX = "138",
                        translationY = "-200",
                        colorNombre = ColorInferior,
                        colorNumeroIdentificacion = "#FFFFFF",
                        Visible = "false",
                        CarouselItem = new Carnets(),
                    };
                    InfoCarouselCarnet.Add(infoCarnet);
                }
                // Teacher cards use one fixed red scheme with no per-person branch, and shift the
                // role label by 115 and -180 instead of the 138 and -200 used elsewhere.
                for (int i = 0; i < dataDocentes.Count; i++)
                {
                    JObject obj = (JObject)dataDocentes[i];
                    string numero = obj["Numerodocumento"].Value<string>();
                    string nombreDocente = obj["Nombre"].Value<string>();
                    string correoDocente = obj["Correo"].Value<string>();
                    string cargo = obj["Cargo"].Value<string>();
                    string estructura = obj["Estructura"].Value<string>();
                    string FotoRutaDocente = obj["Fotoruta"].Value<string>();
                    string colorImagen = "";
                    string visibilityFoto = "";
                    string visibirityTexto = "";
                    usuarionombre = obj["Correo"].Value<string>();
                    NombresCarreras.Add(cargo);
                    NombresRol.Add(CarouselCarnets.ToProper("DOCENTE"));
                    string ColorFondoSuperior = "";
                    string ColorFondoInferior = "";
                    string ColorInferior = "";
                    string ColorLateral = "";
                    string ColorTextoFicha = "";
                    string ColorRol = "";
                    string imagenLogo = "";
                    ColorFondoSuperior = "#96090D";
                    ColorFondoInferior = "#FFFFFF";
                    ColorInferior = "#FFFFFF";
                    ColorLateral = "#400506";
                    imagenLogo = "logoLorrenia.svg";
                    ColorTextoFicha = "#000000";
                    ColorRol = "White";

                    if (FotoRutaDocente == "")
                    {
                        colorImagen = CarouselCarnets.colorFrame;
                        visibilityFoto = "false";
                        visibirityTexto = "true";

                    }
                    else
                    {
                        colorImagen = "#FFFFFF";
                        visibilityFoto = "true";
                        visibirityTexto = "false";
                    }
                    InfoCarouselCarnets infoCarnet = new InfoCarouselCarnets
                    {
                        Iniciales = PersonaInicales,
                        colorImagen = colorImagen,
                        visibleImagen = visibilityFoto,
                        visibleTexto = visibirityTexto,
                        numeroIdentificacion = numero,
                        Nombre = CarouselCarnets.ToProper(nombreDocente),
                        tipoIdentificacion = tipoDocumentoIdentidad,
                        Correo = correoDocente,
                        ProfesionPrograma = CarouselCarnets.ToProper(cargo),
                        FacultadDepartamento = CarouselCarnets.ToProper(estructura),
                        FotoUrl = FotoRutaDocente,
                        colorSuperior = ColorFondoSuperior,
                        colorInferior = ColorFondoInferior,
                        fuenteTamano = "4",
                        colorLateral = ColorLateral,
                        colorFacultad = "#FFFFFF",
                        colorTexto = ColorTextoFicha,
                        colorRol = ColorRol,
                        rol = "DOCENTE",
                        imagenLogo = imagenLogo,
                        fuenteRol = "28",
                        translationX = "115",
                        translationY = "-180",
                        colorNombre = ColorInferior,
                        colorNumeroIdentificacion = "#FFFFFF",
                        Visible = "false",
                        CarouselItem = new Carnets()
                    };
                    InfoCarouselCarnet.Add(infoCarnet);
                }
                // Graduate cards split the program name into a degree prefix and the bare program,
                // through InformacionPrograma.
                for (int i = 0; i < dataEgresados.Count; i++)
                {
                    JObject obj = (JObject)dataEgresados[i];
                    string numero = obj["Estudiantecodigo"].Value<string>();
                    string nombreEstudiante = obj["Nombre"].Value<string>();
                    string correoEstudiante = obj["Correo"].Value<string>();
                    string profEnEstudiante = obj["Programanombre"].Value<string>();
                    string FacDepartamentodelegradoEstudiante = obj["Facultadnombre"].Value<string>();
                    string FotoRutaEstudiante = obj["Fotoruta"].Value<string>();
                    var ColorFondoSuperior = "#2A2A2A";
                    var ColorFondoInferior = "#FFFFFF";
                    var ColorLateral = "#96090D";
                    String colorImagen = "";
                    String visibilityFoto = "";
                    String visibirityTexto = "";
                    usuarionombre = obj["Correo"].Value<string>();
                    // The split runs on the proper-cased name so the prefix checks in
                    // InformacionPrograma match, for example "TECNOLOGÍA EN SISTEMAS" becomes the
                    // words "Tecnología", "En", "Sistemas".
                    string[] Words = CarouselCarnets.ToProper(profEnEstudiante).Split(' ');
                    Tuple<string, string> tuple = InformacionPrograma(Words, CarouselCarnets.ToProper(profEnEstudiante));

                    // Only the bare program goes to NombresCarreras, so the example above adds
                    // "Sistemas".
                    NombresCarreras.Add(tuple.Item2);
                    NombresRol.Add(CarouselCarnets.ToProper("EGRESADO"));

                    if (FotoRutaEstudiante == "")
                    {
                        colorImagen = CarouselCarnets.colorFrame;
                        visibilityFoto = "false";
                        visibirityTexto = "true";

                    }
                    else
                    {
                        colorImagen = "#FFFFFF";
                        visibilityFoto = "true";
                        visibirityTexto = "false";
                    }
                    // Graduate cards fill the slots differently from the other cards: Nombre holds
                    // the program, Correo the faculty, ProfesionPrograma the person's name and
                    // FacultadDepartamento the email. ProfesionalEn holds the re-cased prefix, so
                    // "Tecnólogo en " becomes "Tecnólogo En ".
                    InfoCarouselCarnets infoCarnet = new InfoCarouselCarnets
                    {
                        Iniciales = PersonaInicales,
                        colorImagen = colorImagen,
                        visibleImagen = visibilityFoto,
                        visibleTexto = visibirityTexto,
                        numeroIdentificacion = numero,
                        ProfesionalEn = CarouselCarnets.ToProper(tuple.Item1),
                        Nombre = CarouselCarnets.ToProper(tuple.Item2),
                        Correo = "FAC. DE " + FacDepartamentodelegradoEstudiante,
                        tipoIdentificacion = "Cód.",
                        ProfesionPrograma = CarouselCarnets.ToProper(nombreEstudiante),
                        FacultadDepartamento = CarouselCarnets.ToProper(correoEstudiante),
                        FotoUrl = FotoRutaEstudiante,
                        colorSuperior = ColorFondoSuperior,
                        colorInferior = ColorFondoInferior,
                        colorLateral = ColorLateral,
                        fuenteTamano = "14",
                        rol = "EGRESADO",
                        fuenteRol = "28",
                        imagenLogo = "logoLorrenia.svg",
                        translationX = "129",
                        translationY = "-200",
                        colorNombre = "#EDB804",
                        colorFacultad = "DarkGray",
                        colorRol = "White",
                        colorTexto = "#000000",
                        colorNumeroIdentificacion = "#FFFFFF",
                        Visible = "false",
                        CarouselItem = new Carnets()
                    };
                    InfoCarouselCarnet.Add(infoCarnet);
                }
                // Runs after every card exists, so each view binds to the values of its own card.
                foreach (var item in InfoCarouselCarnet)
                {
                    item.CarouselItem.BindingContext = item;

                }
                // Assigns a reference, so lista and InfoCarouselCarnet are the same collection
                // from here on.
                lista = InfoCarouselCarnet;
            }
            catch (Exception e)
            {
                // A half-built list is dropped whole, so no unbound card is shown and the name
                // lists stay in step with lista.
                InfoCarouselCarnet?.Clear();
                // The null-conditional above is needed because the lookup can fail before the card
                // collection is created, while these lists are always recreated first.
                NombresCarreras.Clear();
                NombresRol.Clear();

            }

        }

        /// <summary>
        /// Set only by the constructor that takes a container; AddIndicatorViews needs it to be
        /// set.
        /// </summary>
        private StackLayout _indicatorContainer;

        /// <summary>
        /// Appends one light-grey rounded bar per card in the shared lista without clearing the
        /// container first, so a second call adds a second full set.
        /// </summary>
        public void AddIndicatorViews()
        {
            var count = lista.Count;
            for (int i = 0; i < count; i++)
            {
                var image = new BoxView
                {
                    Color = Color.LightGray,
                    WidthRequest = 30,
                    HeightRequest = 10,
                    CornerRadius = 6,
                    Margin = new Thickness(0)
                };

                _indicatorContainer.Children.Add(image);
            }
        }

        private void StartMainPage()
        {
            // Replacing MainPage makes the new page the application's root and discards the
            // current page.
            Application.Current.MainPage = new CarnetDigitalPage();
        }

        /// <summary>
        /// Capitalises the first letter of each space-separated word and lowercases the rest, using
        /// the current culture. For example "ANA MARÍA" gives "Ana María". An empty word from a
        /// double space adds nothing, so "ANA  RUIZ" gives "Ana Ruiz", while a trailing space is
        /// kept, so "ANA " gives "Ana ". A null input throws.
        /// </summary>
        public static String ToProper(String str)
        {
            String nombrecorrecto = "";
            String[] words = str.Split(' ');
            for (int i = 0; i <= words.Length - 1; i++)
            {
                var w = words[i];
                for (int j = 0; j <= w.Length - 1; j++)
                {
                    if (j == 0)
                    {
                        nombrecorrecto += char.ToUpper(w[j]);
                    }
                    else
                    {

                        nombrecorrecto += char.ToLower(w[j]);
                    }
                    // The space follows the last letter of every word but the final one; an empty
                    // word has no letters and so adds no space.
                    if (i != words.Length - 1)
                    {
                        if (j == w.Length - 1)
                        {
                            nombrecorrecto += " ";
                        }
                    }
                }
            }
            return nombrecorrecto;
        }
        /// <summary>
        /// Splits a proper-cased program name into a degree label and the rest. For example
        /// "Tecnología En Sistemas" gives ("Tecnólogo en ", "Sistemas"). Spellings with and without
        /// accents map to the same label, except the technician forms, which keep their own
        /// spelling.
        /// </summary>
        private Tuple<string, string> InformacionPrograma(string[] Words, string NombrePrograma)
        {
            string StringInformativo = "";
            string StringNombreCarrera = "";
            // Names of fewer than three words cannot hold a prefix plus a program, so they fall to
            // the general label.
            if (Words.Length >= 3)
            {

                if (Words[0] == "Tecnología" && Words[1] == "En")
                {
                    StringInformativo = "Tecnólogo en ";
                    // Replace strips every occurrence of the prefix text, not only the leading
                    // one.
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Tecnologia" && Words[1] == "En")
                {
                    StringInformativo = "Tecnólogo en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Especialización" && Words[1] == "En")
                {
                    StringInformativo = "Especialización en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Especializacion" && Words[1] == "En")
                {
                    StringInformativo = "Especialización en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Maestría" && Words[1] == "En")
                {
                    StringInformativo = "Maestría en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Maestria" && Words[1] == "En")
                {
                    StringInformativo = "Maestría en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Tecnico" && Words[1] == "En")
                {
                    StringInformativo = "Tecnico en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Técnico" && Words[1] == "En")
                {
                    StringInformativo = "Técnico en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " ", "");
                }
                else if (Words[0] == "Técnica" && Words[1] == "Profesional" && Words[2] == "En")
                {
                    StringInformativo = "Técnica Profesional en ";
                    // The three-word prefixes need Words[2], which the length check of at least
                    // three guarantees.
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " " + Words[2] + " ", "");
                }
                else if (Words[0] == "Técnico" && Words[1] == "Laboral" && Words[2] == "En")
                {
                    StringInformativo = "Técnico Laboral en ";
                    StringNombreCarrera = NombrePrograma.Replace(Words[0] + " " + Words[1] + " " + Words[2] + " ", "");
                }
                else
                {
                    // Any unmatched prefix keeps the whole name and labels it "Profesional en ".
                    StringInformativo = "Profesional en ";
                    StringNombreCarrera = NombrePrograma;
                }
            }
            else
            {
                StringInformativo = "Profesional en ";
                StringNombreCarrera = NombrePrograma;
            }
            // Item1 ends with a space so it can be joined directly before the program name.
            return Tuple.Create(StringInformativo, StringNombreCarrera);
        }
    }
}
