using System;
using System.Linq;
using carnetdigital.Models;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Newtonsoft.Json;
using Xamarin.Essentials;
using carnetdigital.Utils;
using carnetdigital.Controls;
using Acr.UserDialogs;
using carnetdigital.DataBase;
using SQLite;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarnetZoom : PopupPage
    {
        private CarnetZoom _self;
        private ContentView CarnetPrincipal;
        private Grid frameCarnet;
        private Label tipoId;
        private Label labelFacultad;
        private Frame estadoFrame;
        private Label estado;
        private Image imagenPerfil;
        private Label labelCodigo;
        private Label labelNombre;
        private Label labelCorreo;
        private Label labelRol;

        public CarnetZoom()
        {
            InitializeComponent();
            // Converts pixels to device-independent units, the unit HeightRequest uses. For
            // example, 2400 px at density 3 gives 800, and 800 - 800 / 3.2 = 550.
            var screenHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
            CarnetPrincipal.HeightRequest = screenHeight - screenHeight / 3.2;
            // Must run after InitializeComponent, because it writes to the labels that
            // InitializeComponent creates.
            CarnetDigitalRol();
        }

        private void InitializeComponent()
        {
            _self = this;

            var tapGesto = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapGesto.Tapped += Frame_Tapped;

            var contenedor = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            contenedor.GestureRecognizers.Add(tapGesto);

            CarnetPrincipal = new ContentView { VerticalOptions = LayoutOptions.Center };

            frameCarnet = new Grid { RowSpacing = 0, VerticalOptions = LayoutOptions.Center };
            frameCarnet.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var marcoCarnet = new Frame
            {
                Padding = new Thickness(0, 0, 0, 0),
                CornerRadius = 20,
                HasShadow = false
            };
            Grid.SetRow(marcoCarnet, 0);
            marcoCarnet.Margin = (Thickness)ValorSegunPantalla(
                new OnScreenSize { DefaultSize = "45,20,45,20", Small = "30,0,30,40", Large = "55,0,55,40" },
                marcoCarnet, View.MarginProperty);

            var pancake = new Xamarin.Forms.PancakeView.PancakeView { CornerRadius = new CornerRadius(20, 20, 20, 20) };

            var gridCarnet = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            gridCarnet.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridCarnet.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridCarnet.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            var columnaLateral = new ColumnDefinition();
            columnaLateral.Width = (GridLength)ValorSegunPantalla(
                new OnScreenSize { DefaultSize = "15*" },
                columnaLateral, ColumnDefinition.WidthProperty);
            gridCarnet.ColumnDefinitions.Add(columnaLateral);

            // Franja lateral
            var marcoLateral = new Frame
            {
                CornerRadius = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 19, 0, 0)
            };
            Grid.SetRow(marcoLateral, 0);
            Grid.SetRowSpan(marcoLateral, 2);
            Grid.SetColumn(marcoLateral, 1);
            AbsoluteLayout.SetLayoutBounds(marcoLateral, new Rectangle(1, 1, 5, 100));
            AbsoluteLayout.SetLayoutFlags(marcoLateral, AbsoluteLayoutFlags.PositionProportional);
            marcoLateral.SetBinding(VisualElement.BackgroundColorProperty, EnlaceLocal("colorLateral"));

            tipoId = new Label
            {
                TextColor = Color.White,
                FontFamily = "Inter-SemiBold",
                FontSize = 14,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            tipoId.SetBinding(Label.TextProperty, EnlaceLocal("tipoIdentificacion"));
            var pilaLateral = new StackLayout();
            pilaLateral.Children.Add(tipoId);
            marcoLateral.Content = pilaLateral;
            gridCarnet.Children.Add(marcoLateral);

            // Parte inferior
            var marcoInferior = new Frame { CornerRadius = 0, Margin = new Thickness(0) };
            Grid.SetRow(marcoInferior, 1);
            Grid.SetColumn(marcoInferior, 0);
            marcoInferior.SetBinding(VisualElement.BackgroundColorProperty, EnlaceLocal("colorInferior"));

            var gridInferior = new Grid();
            gridInferior.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Star) });

            var pilaInferior = new StackLayout();
            var pilaDatos = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            var pilaPrograma = new StackLayout { Spacing = 0 };

            var labelPrograma = new Label
            {
                FontFamily = "Inter-Medium",
                FontSize = 24,
                Margin = new Thickness(0, 80, 0, 0)
            };
            labelPrograma.SetBinding(Label.TextColorProperty, EnlaceLocal("colorTexto"));
            labelPrograma.SetBinding(Label.TextProperty, EnlaceLocal("ProfesionPrograma"));
            pilaPrograma.Children.Add(labelPrograma);

            labelFacultad = new Label { FontFamily = "Inter-Medium", FontSize = 12 };
            labelFacultad.SetBinding(Label.TextColorProperty, EnlaceLocal("colorTexto"));
            labelFacultad.SetBinding(Label.TextProperty, EnlaceLocal("FacultadDepartamento"));
            pilaPrograma.Children.Add(labelFacultad);

            estadoFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(5.8, 2.8, 5.8, 2.8),
                CornerRadius = 4,
                Margin = new Thickness(0, 0, 0, 0)
            };
            estadoFrame.SetBinding(VisualElement.IsVisibleProperty, EnlaceLocal("Visible"));
            estadoFrame.SetBinding(VisualElement.BackgroundColorProperty, EnlaceLocal("colorEstado"));

            estado = new Label
            {
                FontFamily = "Inter-Medium",
                TextColor = Color.White,
                FontSize = 10
            };
            estado.SetBinding(Label.TextProperty, EnlaceLocal("EstadoEstudiante"));
            estadoFrame.Content = estado;

            var capaEstado = new AbsoluteLayout();
            capaEstado.Children.Add(estadoFrame);
            pilaPrograma.Children.Add(capaEstado);
            pilaDatos.Children.Add(pilaPrograma);
            pilaInferior.Children.Add(pilaDatos);

            // Foto o iniciales
            var capaFoto = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 30,
                TranslationX = 50,
                TranslationY = -20
            };
            var pilaFoto = new StackLayout();
            var marcoFoto = new Frame
            {
                IsClippedToBounds = true,
                HasShadow = false,
                HeightRequest = 60,
                WidthRequest = 60,
                CornerRadius = 12
            };
            AbsoluteLayout.SetLayoutBounds(marcoFoto, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(marcoFoto, AbsoluteLayoutFlags.All);
            marcoFoto.SetBinding(VisualElement.BackgroundColorProperty, EnlaceLocal("colorImagen"));

            var pilaImagen = new StackLayout { VerticalOptions = LayoutOptions.Center };

            var labelIniciales = new Label
            {
                FontFamily = "Nunito-Bold",
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 34,
                TextColor = Color.White
            };
            labelIniciales.SetBinding(VisualElement.IsVisibleProperty, EnlaceLocal("visibleTexto"));
            labelIniciales.SetBinding(Label.TextProperty, EnlaceLocal("Iniciales"));
            pilaImagen.Children.Add(labelIniciales);

            imagenPerfil = new Image
            {
                Margin = new Thickness(-20),
                HeightRequest = 100,
                WidthRequest = 60
            };
            imagenPerfil.SetBinding(VisualElement.IsVisibleProperty, EnlaceLocal("visibleImagen"));
            imagenPerfil.SetBinding(Image.SourceProperty, EnlaceLocal("FotoUrl"));
            pilaImagen.Children.Add(imagenPerfil);

            marcoFoto.Content = pilaImagen;
            pilaFoto.Children.Add(marcoFoto);
            capaFoto.Children.Add(pilaFoto);
            pilaInferior.Children.Add(capaFoto);

            // Logo
            var pilaLogo = new StackLayout { Padding = new Thickness(-10, 0, 0, 0) };
            var logo = new SVGImage
            {
                WidthRequest = 150,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start
            };
            logo.SetBinding(SVGImage.SourceProperty, EnlaceLocal("imagenLogo"));
            pilaLogo.Children.Add(logo);
            pilaInferior.Children.Add(pilaLogo);

            gridInferior.Children.Add(pilaInferior);
            marcoInferior.Content = gridInferior;
            gridCarnet.Children.Add(marcoInferior);

            // Parte superior
            var marcoSuperior = new Frame
            {
                HasShadow = false,
                CornerRadius = 0,
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(marcoSuperior, 0);
            Grid.SetColumn(marcoSuperior, 0);
            marcoSuperior.SetBinding(VisualElement.BackgroundColorProperty, EnlaceLocal("colorSuperior"));

            var pilaSuperior = new StackLayout { Spacing = 0 };

            labelCodigo = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                FontFamily = "Inter-Regular",
                FontSize = 14
            };
            labelCodigo.SetBinding(Label.TextColorProperty, EnlaceLocal("colorNumeroIdentificacion"));
            labelCodigo.SetBinding(Label.TextProperty, EnlaceLocal("numeroIdentificacion"));
            pilaSuperior.Children.Add(labelCodigo);

            var labelProfesion = new Label
            {
                TextColor = Color.White,
                FontFamily = "Inter-Regular",
                Margin = new Thickness(0, 10, 0, 0)
            };
            labelProfesion.SetBinding(Label.FontSizeProperty, EnlaceLocal("fuenteTamano"));
            labelProfesion.SetBinding(Label.TextProperty, EnlaceLocal("ProfesionalEn"));
            pilaSuperior.Children.Add(labelProfesion);

            labelNombre = new Label { FontFamily = "Inter-Bold", FontSize = 30 };
            labelNombre.SetBinding(Label.TextColorProperty, EnlaceLocal("colorNombre"));
            labelNombre.SetBinding(Label.TextProperty, EnlaceLocal("Nombre"));
            pilaSuperior.Children.Add(labelNombre);

            labelCorreo = new Label
            {
                FontFamily = "Inter-Medium",
                FontSize = 14,
                Margin = new Thickness(0, 0, 0, 20)
            };
            labelCorreo.SetBinding(Label.TextColorProperty, EnlaceLocal("colorFacultad"));
            labelCorreo.SetBinding(Label.TextProperty, EnlaceLocal("Correo"));
            pilaSuperior.Children.Add(labelCorreo);

            // QR
            var capaQR = new AbsoluteLayout { HeightRequest = 20 };
            var pilaQR = new StackLayout { BackgroundColor = Color.Transparent, Spacing = 0 };
            var marcoQR = new Frame
            {
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                HasShadow = true,
                HeightRequest = 100,
                WidthRequest = 100,
                CornerRadius = 12
            };
            AbsoluteLayout.SetLayoutBounds(marcoQR, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(marcoQR, AbsoluteLayoutFlags.All);
            var imagenQR = new Image
            {
                Margin = new Thickness(-15, -15, -15, -15),
                Source = "QR.png"
            };
            marcoQR.Content = imagenQR;
            pilaQR.Children.Add(marcoQR);
            capaQR.Children.Add(pilaQR);
            pilaSuperior.Children.Add(capaQR);

            marcoSuperior.Content = pilaSuperior;
            gridCarnet.Children.Add(marcoSuperior);

            pancake.Content = gridCarnet;
            marcoCarnet.Content = pancake;
            frameCarnet.Children.Add(marcoCarnet);

            // Rol vertical
            labelRol = new Label
            {
                Padding = new Thickness(0, 0, 0, 0),
                AnchorX = 1,
                AnchorY = 0,
                Rotation = 90,
                TranslationY = -180,
                HorizontalOptions = LayoutOptions.End,
                FontFamily = "Inter-Bold"
            };
            Grid.SetRow(labelRol, 1);
            labelRol.Margin = (Thickness)ValorSegunPantalla(
                new OnScreenSize { DefaultSize = "0,0,45,0", Small = "0,0,30,0", Large = "0,0,55,0" },
                labelRol, View.MarginProperty);
            labelRol.SetBinding(Label.FontSizeProperty, EnlaceLocal("fuenteRol"));
            labelRol.SetBinding(Label.TextColorProperty, EnlaceLocal("colorRol"));
            labelRol.SetBinding(Label.TextProperty, EnlaceLocal("rol"));
            frameCarnet.Children.Add(labelRol);

            CarnetPrincipal.Content = frameCarnet;
            contenedor.Children.Add(CarnetPrincipal);
            Content = contenedor;
        }

        /// <summary>
        /// The binding uses the page itself as its source, so the path is looked up on this page's
        /// members rather than through BindingContext.
        /// </summary>
        private Binding EnlaceLocal(string ruta)
        {
            return new Binding(ruta, source: this);
        }

        /// <summary>
        /// Evaluates a markup extension such as OnScreenSize from code. It passes the target object
        /// and property the same way XAML would, so the extension can return a value of the right
        /// type for that property.
        /// </summary>
        private static object ValorSegunPantalla(IMarkupExtension extension, object destino, BindableProperty propiedad)
        {
            var proveedor = new XamlServiceProvider();
            proveedor.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new[] { destino }, propiedad, null));
            return extension.ProvideValue(proveedor);
        }

        public void CarnetDigitalRol()
        {
            // Loads the fields from the database first, because the role check below reads the
            // role that this call sets.
            SPGetCarnetDigital();

            // Staff roles show the identification type and the faculty and hide the code. Every
            // other role, including an empty or unknown one, gets the opposite.
            if (rol == "Docente" || rol == "Administrativo")
            {
                labelCodigo.IsVisible = false;
                tipoId.IsVisible = true;
                labelFacultad.IsVisible = true;
            }
            else
            {
                labelCodigo.IsVisible = true;
                tipoId.IsVisible = false;
                labelFacultad.IsVisible = false;
            }
        }

        #region CONEXION BASE DE DATOS

        /// <summary>
        /// Every row overwrites the same fields and replaces BindingContext, so only the last row
        /// returned is shown. With no rows, the fields and BindingContext keep whatever values they
        /// had before.
        /// </summary>
        public void SPGetCarnetDigital()
        {
            var db = new SQLiteConnection(App.FolderPath);
            var CarnetDigital = db.Query<CarnetDigital>("SELECT * FROM CarnetDigital");

            foreach (var carnetDigitals in CarnetDigital)
            {
                rol = carnetDigitals.GetRol;
                nombre = carnetDigitals.GetName;
                codigo = carnetDigitals.GetCode;
                // Only an empty string is swapped for the default image. A null photo does not
                // equal "" and is passed through as it is.
                if (carnetDigitals.GetFoto == "")
                {
                    foto = "https://img.example/logo.png";
                }
                else
                {
                    foto = carnetDigitals.GetFoto;

                }
                facultad = carnetDigitals.GetFacultad;
                carrera = carnetDigitals.GetCarrera;
                estadoE = carnetDigitals.GetEstado;
                correo = carnetDigitals.GetEmail;
                matricula = carnetDigitals.GetMatricula;
                // This is an exact string comparison, including the leading hyphen. Any other
                // value becomes "Documento".
                tipo_id = carnetDigitals.GetNaturaleza == "-Número de Identificación" ? "Identificación" : "Documento";
                num_identificacion = carnetDigitals.GetDocumento;

                // The constructor receives the raw status string and maps it to colours and a
                // display label.
                BindingContext = new CarnetView(rol, nombre, foto, facultad, codigo, tipo_id, num_identificacion, estadoE, correo, matricula, carrera);

            }
        }

        #endregion

        async void Frame_Tapped(System.Object sender, System.EventArgs e)
        {
            // Grows the card by 5% and brings it back, two 75 ms steps that take 150 ms in total,
            // before the next popup opens.
            await CarnetPrincipal.ScaleTo(1.05, 75, Easing.CubicOut);
            await CarnetPrincipal.ScaleTo(1, 75, Easing.CubicOut);
            var carnet = new Carnet
            {
                Animation = new MoveAnimation
                {
                    DurationIn = 250,
                    DurationOut = 250,
                    HasBackgroundAnimation = false,
                    PositionIn = MoveAnimationOptions.Right,
                    PositionOut = MoveAnimationOptions.Right,
                }
            };
            // Pushes the card view on top of the popup stack, so this popup stays open underneath
            // it.
            await PopupNavigation.Instance.PushAsync(carnet);
        }
        public partial class CarnetView
        {
            public string fondoColor { get; set; }
            public string barColor { get; set; }
            public string fuenteColor { get; set; }
            public string fuenteTamano { get; set; }
            public string visible { get; set; }
            public string visibleTexto { get; set; }
            public string visibleImagen { get; set; }
            public string colorImagen { get; set; }
            public string colorEstado { get; set; }
            public string colorFacultad { get; set; }
            public string colorNumeroIdentificacion { get; set; }
            public string colorNombre { get; set; }
            public string colorInferior { get; set; }
            public string colorLateral { get; set; }
            public string colorSuperior { get; set; }
            public string colorIcon { get; set; }
            public string colorIconos { get; set; }
            public string colorIconoImg { get; set; }
            public string carnetIcon { get; set; }
            public string colorTexto { get; set; }
            public string NumeroTelefono { get; set; }
            public string NumeroPermanencia { get; set; }
            public string Rol { get; set; }
            public string Nombre { get; set; }
            public string Correo { get; set; }
            public string FacultadDepartamento { get; set; }
            public string ProgramaCargo { get; set; }
            public string ProfesionalEn { get; set; }
            public string ProfesionPrograma { get; set; }
            public string codigo { get; set; }
            public string Iniciales { get; set; }
            public string tipoIdentificacion { get; set; }
            public string numeroIdentificacion { get; set; }
            public string EstadoEstudiante { get; set; }
            public string imagenLogo { get; set; }
            public string FotoUrl { get; set; }

            public string Icon1 { get; set; }
            public string Icon2 { get; set; }
            public string IconUrl { get; set; }
            public string QRUrl { get; set; }

            /// <summary>
            /// The colour defaults below are set first, and then the status branches overwrite part
            /// of them. Any colour a branch does not set keeps its default.
            /// </summary>
            public CarnetView(string Rol,
                              string Nombre,
                              string FotoUrl,
                              string FacultadDepartamento,
                              string codigo,
                              string tipoIdentificacion,
                              string numeroIdentificacion,
                              string EstadoEstudiante,
                              string Correo,
                              string Matricula,
                              string ProgramaCargo)
            {
                // A null enrollment number gives an empty label. An empty string still produces
                // the "Matricula: " prefix.
                if (Matricula != null)
                {
                    getMatricula = "Matricula: " + Matricula;
                }
                else
                {
                    getMatricula = "";
                }



                // Diseño
                //Fondo 

                fondoColor = "#006D22";
                // These colour values are hex strings, applied to the card through the
                // string-typed colour properties.
                barColor = "#FFFFFF";
                fuenteColor = "#FFFFFF";
                colorInferior = "#29ab87";
                colorSuperior = "#FFFFFF";
                colorTexto = "#FFFFFF";

                colorNumeroIdentificacion = "#FFFFFF";

                colorFacultad = "#FFFFFF";
                colorNombre = "#FFFFFF";
                fuenteTamano = "27";
                colorIconoImg = "#fe5f55";
                carnetIcon = "#3b3b3b";
                colorIcon = "#2b2b2b";
                colorImagen = "#FFFFFF";
                colorEstado = "#000000";
                colorLateral = "#29ab87";


                #region Condiciones

                // Statuses are compared exactly, so case, spacing and punctuation must match. Only
                // the first branch that matches runs.
                if (
                    EstadoEstudiante == "Activo: Reporta Prod. Y Serv. Acad."
                    ||
                    EstadoEstudiante == "Activo: Al día en Documentación"
                    ||
                    EstadoEstudiante == "Registro: Al día en Documentación"
                    ||
                    EstadoEstudiante == "Con Hoja Histórica:Al día en Documentación"
                    ||
                    EstadoEstudiante == "Inscrito en Cátedra Selritia:Al día en Documentación"
                    ||
                    EstadoEstudiante == "Prog. Completo,no Renov.en este Período"
                   )
                {
                    colorEstado = "#049249";
                    fondoColor = "#049249";
                    colorLateral = "#1e9b4a";
                    colorSuperior = "#FFFFFF";
                    colorInferior = "#12802b";
                    // Several different source statuses all collapse to the same "ACTIVO" label.
                    EstadoEstudiante = "ACTIVO";
                    colorNombre = "#FFFFFF";
                    // visibleTexto is the text "True" or "False", not a bool.
                    visibleTexto = "False";
                }

                else if (
                           EstadoEstudiante == "Activo: Como Oyente"
                           ||
                           EstadoEstudiante == "Activo: Discapacidad o Embarazo"
                           )
                {
                    colorEstado = "#b3ac11";
                    fondoColor = "#A6CE39";
                    colorSuperior = "#FFFFFF";
                    colorInferior = "#b3ac11";
                    colorLateral = "#b3ac11";
                    EstadoEstudiante = "ACTIVO";
                    colorNombre = "#FFFFFF";
                    visibleTexto = "False";
                }

                else if (
                            EstadoEstudiante == "Activo: Con Producción Académica"
                            ||
                            EstadoEstudiante == "Activo: Con Servicios Académicos"
                            ||
                            EstadoEstudiante == "Activo: Al día en Documentación"
                            ||
                           EstadoEstudiante == "En Apertura Programa Académico"
                            ||
                            EstadoEstudiante == "Apertura: Al día en Documentación"
                            )
                {
                    colorEstado = "#34954d";
                    fondoColor = "#34954d";

                    colorSuperior = "#FFFFFF";
                    colorInferior = "#006E36";
                    colorLateral = "#006E36";
                    colorNombre = "#FFFFFF";
                    EstadoEstudiante = "ACTIVO";
                    visibleTexto = "False";

                }

                else if (
                            EstadoEstudiante == "Capacitación Presencial"
                            )
                {
                    // This branch leaves the status text unchanged, so the raw value is the one
                    // displayed.
                    colorEstado = "#035ba3";

                    fondoColor = "#629FCC";
                    colorSuperior = "#FFFFFF";
                    colorInferior = "#035ba3";
                    colorLateral = "#035ba3";
                    colorNombre = "#FFFFFF";
                    visibleTexto = "False";

                }

                else if (
                            EstadoEstudiante == "Vigente:Reporta Prácticas/Pasantías"
                            ||
                           EstadoEstudiante == "Vigente: Al día en Documentación"
                            )
                {
                    colorEstado = "#7DAF33";

                    fondoColor = "#8d7ae8";
                    colorSuperior = "#FFFFFF";
                    colorInferior = "#7d54ce";
                    colorLateral = "#7d54ce";
                    // This assigns to nombre, a member of the enclosing page, and not to this
                    // object's Nombre property.
                    nombre = "Completar Datos Personales";
                    colorNombre = "#FFFFFF";
                    colorNumeroIdentificacion = "#2b2b2b";
                    visibleTexto = "False";

                }

                else if (
                           EstadoEstudiante == "No Toma  Materias este Periodo(Suplem.)"
                           ||
                           EstadoEstudiante == "Cancelacion de Matricula Extraordinar."
                           ||
                           EstadoEstudiante == "Suspensión de programa por Cartera"
                           ||
                           EstadoEstudiante == "Cancelación de Matrícula Extrao."
                           ||
                           EstadoEstudiante == "No Homologado"
                            )
                {
                    // These statuses show the initials text, use a smaller 16-point size and clear
                    // nombre.
                    colorEstado = "#964734";
                    fondoColor = "#ed4264";
                    colorSuperior = "#FFFFFF";
                    colorInferior = "#964734";
                    colorLateral = "#964734";

                    visibleTexto = "True";
                    nombre = "";
                    colorNombre = "#FFFFFF";
                    fuenteTamano = "16";

                }

                else
                {

                    // Any status not listed above is treated as inactive. The raw status is copied
                    // to nombre before EstadoEstudiante is replaced with "INACTIVO", so this order
                    // must be kept.
                    colorEstado = "#FFFFFF";
                    fondoColor = "#F3693D";
                    colorSuperior = "#F3693D";
                    colorInferior = "#F3693D";
                    colorLateral = "#F3693D";
                    visibleTexto = "True";
                    fuenteColor = "#F3693D";
                    nombre = EstadoEstudiante;
                    EstadoEstudiante = "INACTIVO";
                    fuenteTamano = "16";
                }

                #endregion

                // Property assignments start here, after the status branches have finished
                // changing the local EstadoEstudiante.
                this.Rol = Rol;
                imagenLogo = "ogoBlanco.svg";
                // The initials are taken from the original Nombre parameter, not from the nombre
                // values set in the branches.
                Iniciales = TraerIniciales(Nombre);
                NumeroTelefono = "";
                NumeroPermanencia = getMatricula;
                this.FotoUrl = FotoUrl;
                this.Nombre = Nombre;
                this.Correo = Correo;
                this.FacultadDepartamento = FacultadDepartamento;
                ProgramaCargo = "";

                this.tipoIdentificacion = tipoIdentificacion;
                this.numeroIdentificacion = numeroIdentificacion;
                // This stores the mapped label ("ACTIVO" or "INACTIVO") wherever a branch replaced
                // it. Otherwise it stores the raw status.
                this.EstadoEstudiante = EstadoEstudiante;

                this.codigo = codigo;

                // A role that matches none of these branches leaves ProfesionPrograma,
                // ProfesionalEn, Icon1, Icon2 and visible as null.
                if (Rol == "Estudiante")
                {
                    ProfesionPrograma = ProgramaCargo;
                    ProfesionalEn = "Programa";

                    Icon1 = "Soporte.svg";
                    Icon2 = "Identidad.svg";
                    visible = "True";
                }

                else if (Rol == "Docente")
                {
                    ProfesionPrograma = ProgramaCargo;
                    ProfesionalEn = "Profesión";
                    Icon1 = "";
                    Icon2 = "";
                    visible = "False";
                }

                else if (Rol == "Administrativo")
                {

                    ProfesionPrograma = ProgramaCargo;
                    ProfesionalEn = "Cargo";
                    Icon1 = "Soporte.svg";
                    Icon2 = "Identidad.svg";
                    visible = "True";
                }

                else if (Rol == "Acudiente")
                {
                    // For guardians, the program line shows the result of TipoDeImagen applied to
                    // the photo URL instead of a program name.
                    ProfesionPrograma = TipoDeImagen(FotoUrl);
                    ProfesionalEn = "IMAGEN";
                    Icon1 = "Soporte.svg";
                    Icon2 = "Identidad.svg";
                    visible = "True";

                }


            }
        }
    }
}
