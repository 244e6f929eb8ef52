/*
 * Builds the home page's view tree in code: a title bar bound to this page's greeting and name, a
 * scrollable card whose texts, colors and photo bind to the binding context, a hidden pass notice
 * and a bottom button. Screen-dependent sizes go through ProvideScreenSize.
 */
using carnetdigital.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace carnetdigital.Views
{
    public partial class InicioPage : ContentPage
    {
        private InicioPage _self;
        private Grid TitleView;
        private ScrollView scrollview;
        private Frame Carnet;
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
        private Frame miMarco;
        private Label labelRol;
        private Frame fijarPase;
        private Button botonFIjarDesfijar;

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "Primary", Color.FromHex("#2196F3") },
                { "Accent", Color.FromHex("#96D1FF") },
                { "ColorBlanco", Color.FromHex("#FFFFFF") },
                { "ColorUno", Color.FromHex("#EDB804") },
                { "ColorDos", Color.FromHex("#DBDBDB") },
                { "ColorTexto", Color.FromHex("#000000") },
                { "ColorLink", Color.FromHex("#0086E7") }
            };
            BackgroundColor = Color.FromHex("#FAFAFA");
            _self = this;

            // Barra de título
            TitleView = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            TitleView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            TitleView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            TitleView.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            TitleView.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var saludoLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontFamily = "Nunito",
                TextColor = Color.FromHex("#242421")
            };
            saludoLabel.SetBinding(Label.TextProperty, new Binding("saludo", source: this));
            saludoLabel.FontSize = (double)ProvideScreenSize(new OnScreenSize { DefaultSize = "12", Large = "14" }, saludoLabel, Label.FontSizeProperty);
            Grid.SetRow(saludoLabel, 0);
            Grid.SetColumn(saludoLabel, 0);
            TitleView.Children.Add(saludoLabel);

            var nombreLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Nunito-ExtraBold",
                TextColor = Color.FromHex("#242421")
            };
            nombreLabel.SetBinding(Label.TextProperty, new Binding("nombre", source: this));
            nombreLabel.FontSize = (double)ProvideScreenSize(new OnScreenSize { DefaultSize = "18", Large = "26" }, nombreLabel, Label.FontSizeProperty);
            Grid.SetRow(nombreLabel, 1);
            Grid.SetColumn(nombreLabel, 0);
            TitleView.Children.Add(nombreLabel);

            var logoBoton = new ImageButton
            {
                Source = "logo6",
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 20, 0),
                Padding = new Thickness(10),
                InputTransparent = false
            };
            logoBoton.Clicked += ToolbarItem_Clicked;
            Grid.SetRowSpan(logoBoton, 2);
            Grid.SetColumn(logoBoton, 1);
            TitleView.Children.Add(logoBoton);

            NavigationPage.SetTitleView(this, TitleView);

            // Contenido principal
            var gridRaiz = new Grid();
            gridRaiz.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gridRaiz.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            scrollview = new ScrollView
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#FAFAFA")
            };
            Grid.SetRow(scrollview, 0);

            var gridContenido = new Grid { Padding = new Thickness(0) };
            gridContenido.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridContenido.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Carnet = new Frame
            {
                IsVisible = true,
                CornerRadius = 20,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 60, 0, 0),
                HasShadow = false
            };
            Grid.SetRow(Carnet, 0);

            CarnetPrincipal = new ContentView();

            frameCarnet = new Grid
            {
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.End
            };
            frameCarnet.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Tarjeta
            var tarjetaFrame = new Frame
            {
                Padding = new Thickness(0),
                CornerRadius = 20,
                HasShadow = false
            };
            Grid.SetRow(tarjetaFrame, 0);
            tarjetaFrame.Margin = (Thickness)ProvideScreenSize(new OnScreenSize { DefaultSize = "45,20,45,20", Large = "55,20,55,20" }, tarjetaFrame, View.MarginProperty);

            var tarjetaPancake = new Xamarin.Forms.PancakeView.PancakeView
            {
                CornerRadius = new CornerRadius(20, 20, 20, 20),
                HasShadow = false
            };

            var gridTarjeta = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            gridTarjeta.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridTarjeta.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridTarjeta.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            var columnaLateral = new ColumnDefinition();
            columnaLateral.Width = (GridLength)ProvideScreenSize(new OnScreenSize { DefaultSize = "15*" }, columnaLateral, ColumnDefinition.WidthProperty);
            gridTarjeta.ColumnDefinitions.Add(columnaLateral);

            // Franja lateral
            var lateralFrame = new Frame
            {
                CornerRadius = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 19, 0, 0)
            };
            Grid.SetRow(lateralFrame, 0);
            Grid.SetRowSpan(lateralFrame, 2);
            Grid.SetColumn(lateralFrame, 1);
            AbsoluteLayout.SetLayoutBounds(lateralFrame, new Rectangle(1, 1, 5, 100));
            AbsoluteLayout.SetLayoutFlags(lateralFrame, AbsoluteLayoutFlags.PositionProportional);
            lateralFrame.SetBinding(VisualElement.BackgroundColorProperty, "colorLateral");

            var lateralStack = new StackLayout();
            tipoId = new Label
            {
                TextColor = Color.White,
                FontFamily = "Inter-SemiBold",
                FontSize = 14,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            tipoId.SetBinding(Label.TextProperty, "tipoIdentificacion");
            lateralStack.Children.Add(tipoId);
            lateralFrame.Content = lateralStack;
            gridTarjeta.Children.Add(lateralFrame);

            // Parte inferior
            var inferiorFrame = new Frame
            {
                CornerRadius = 0,
                Margin = new Thickness(0)
            };
            Grid.SetRow(inferiorFrame, 1);
            Grid.SetColumn(inferiorFrame, 0);
            inferiorFrame.SetBinding(VisualElement.BackgroundColorProperty, "colorInferior");

            var gridInferior = new Grid();
            gridInferior.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Star) });

            var inferiorStack = new StackLayout();

            var datosStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            var programaStack = new StackLayout { Spacing = 0 };

            var programaLabel = new Label
            {
                FontFamily = "Inter-Medium",
                FontSize = 24,
                Margin = new Thickness(0, 80, 0, 0)
            };
            programaLabel.SetBinding(Label.TextColorProperty, "colorTexto");
            programaLabel.SetBinding(Label.TextProperty, "ProfesionPrograma");
            programaStack.Children.Add(programaLabel);

            labelFacultad = new Label
            {
                FontFamily = "Inter-Medium",
                FontSize = 12
            };
            labelFacultad.SetBinding(Label.TextColorProperty, "colorTexto");
            labelFacultad.SetBinding(Label.TextProperty, "FacultadDepartamento");
            programaStack.Children.Add(labelFacultad);

            var estadoLayout = new AbsoluteLayout();
            estadoFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(5.8, 2.8, 5.8, 2.8),
                CornerRadius = 4,
                Margin = new Thickness(0, 0, 0, 0)
            };
            estadoFrame.SetBinding(VisualElement.IsVisibleProperty, "Visible");
            estadoFrame.SetBinding(VisualElement.BackgroundColorProperty, "colorEstado");

            estado = new Label
            {
                FontFamily = "Inter-Medium",
                TextColor = Color.White,
                FontSize = 10
            };
            estado.SetBinding(Label.TextProperty, "EstadoEstudiante");
            estadoFrame.Content = estado;
            estadoLayout.Children.Add(estadoFrame);
            programaStack.Children.Add(estadoLayout);

            datosStack.Children.Add(programaStack);
            inferiorStack.Children.Add(datosStack);

            // Foto o iniciales
            var fotoLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 30,
                TranslationX = 50,
                TranslationY = -20
            };
            var fotoStack = new StackLayout();
            var fotoFrame = new Frame
            {
                IsClippedToBounds = true,
                HasShadow = false,
                HeightRequest = 60,
                WidthRequest = 60,
                CornerRadius = 12
            };
            AbsoluteLayout.SetLayoutBounds(fotoFrame, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(fotoFrame, AbsoluteLayoutFlags.All);
            fotoFrame.SetBinding(VisualElement.BackgroundColorProperty, "colorImagen");

            var fotoContenido = new StackLayout { VerticalOptions = LayoutOptions.Center };

            var inicialesLabel = new Label
            {
                FontFamily = "Nunito-Bold",
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 34,
                TextColor = Color.White
            };
            inicialesLabel.SetBinding(VisualElement.IsVisibleProperty, "visibleTexto");
            inicialesLabel.SetBinding(Label.TextProperty, "Iniciales");
            fotoContenido.Children.Add(inicialesLabel);

            imagenPerfil = new Image
            {
                Margin = new Thickness(-20),
                HeightRequest = 100,
                WidthRequest = 60
            };
            imagenPerfil.SetBinding(VisualElement.IsVisibleProperty, "visibleImagen");
            imagenPerfil.SetBinding(Image.SourceProperty, "FotoUrl");
            fotoContenido.Children.Add(imagenPerfil);

            fotoFrame.Content = fotoContenido;
            fotoStack.Children.Add(fotoFrame);
            fotoLayout.Children.Add(fotoStack);
            inferiorStack.Children.Add(fotoLayout);

            // Rol rotado
            var rolLayout = new AbsoluteLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 1,
                WidthRequest = 210,
                Rotation = 270
            };
            rolLayout.SetBinding(VisualElement.TranslationXProperty, "translationX");
            rolLayout.SetBinding(VisualElement.TranslationYProperty, "translationY");

            var rolStack = new StackLayout { Margin = new Thickness(0, 0, -30, 0) };
            var rolLabel = new Label
            {
                FontFamily = "Inter-Bold",
                Rotation = 0
            };
            rolLabel.SetBinding(Label.FontSizeProperty, "fuenteRol");
            rolLabel.SetBinding(Label.TextColorProperty, "colorRol");
            rolLabel.SetBinding(Label.TextProperty, "rol");
            rolStack.Children.Add(rolLabel);
            rolLayout.Children.Add(rolStack);
            inferiorStack.Children.Add(rolLayout);

            // Logo
            var logoStack = new StackLayout { Padding = new Thickness(-10, 0, 0, 0) };
            var logoImagen = new SVGImage
            {
                WidthRequest = 150,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start
            };
            logoImagen.SetBinding(SVGImage.SourceProperty, "imagenLogo");
            logoStack.Children.Add(logoImagen);
            inferiorStack.Children.Add(logoStack);

            gridInferior.Children.Add(inferiorStack);
            inferiorFrame.Content = gridInferior;
            gridTarjeta.Children.Add(inferiorFrame);

            // Parte superior
            var superiorFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 0,
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(superiorFrame, 0);
            Grid.SetColumn(superiorFrame, 0);
            superiorFrame.SetBinding(VisualElement.BackgroundColorProperty, "colorSuperior");

            var superiorStack = new StackLayout { Spacing = 0 };

            labelCodigo = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                FontFamily = "Inter-Regular",
                FontSize = 14
            };
            labelCodigo.SetBinding(Label.TextColorProperty, "colorNumeroIdentificacion");
            labelCodigo.SetBinding(Label.TextProperty, "numeroIdentificacion");
            superiorStack.Children.Add(labelCodigo);

            var profesionalLabel = new Label
            {
                TextColor = Color.White,
                FontFamily = "Inter-Regular",
                Margin = new Thickness(0, 10, 0, 0)
            };
            profesionalLabel.SetBinding(Label.FontSizeProperty, "fuenteTamano");
            profesionalLabel.SetBinding(Label.TextProperty, "ProfesionalEn");
            superiorStack.Children.Add(profesionalLabel);

            labelNombre = new Label
            {
                FontFamily = "Inter-Bold",
                FontSize = 30
            };
            labelNombre.SetBinding(Label.TextColorProperty, "colorNombre");
            labelNombre.SetBinding(Label.TextProperty, "Nombre");
            superiorStack.Children.Add(labelNombre);

            labelCorreo = new Label
            {
                FontFamily = "Inter-Medium",
                FontSize = 14,
                Margin = new Thickness(0, 0, 0, 20)
            };
            labelCorreo.SetBinding(Label.TextColorProperty, "colorFacultad");
            labelCorreo.SetBinding(Label.TextProperty, "Correo");
            superiorStack.Children.Add(labelCorreo);

            var qrLayout = new AbsoluteLayout { HeightRequest = 20 };
            var qrStack = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0
            };
            var qrFrame = new Frame
            {
                IsClippedToBounds = true,
                BackgroundColor = Color.White,
                HasShadow = true,
                HeightRequest = 100,
                WidthRequest = 100,
                CornerRadius = 12
            };
            AbsoluteLayout.SetLayoutBounds(qrFrame, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(qrFrame, AbsoluteLayoutFlags.All);
            qrFrame.Content = new Image
            {
                Margin = new Thickness(-15, -15, -15, -15),
                Source = "QR.png"
            };
            qrStack.Children.Add(qrFrame);
            qrLayout.Children.Add(qrStack);
            superiorStack.Children.Add(qrLayout);

            superiorFrame.Content = superiorStack;
            gridTarjeta.Children.Add(superiorFrame);

            tarjetaPancake.Content = gridTarjeta;
            tarjetaFrame.Content = tarjetaPancake;
            frameCarnet.Children.Add(tarjetaFrame);

            // Marco para doble toque
            miMarco = new Frame
            {
                Padding = new Thickness(0),
                CornerRadius = 20,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(miMarco, 0);
            miMarco.Margin = (Thickness)ProvideScreenSize(new OnScreenSize { DefaultSize = "30,20,30,20", Medium = "30,20,30,20" }, miMarco, View.MarginProperty);
            var marcoTap = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            marcoTap.Tapped += OnMarcoTapped;
            miMarco.GestureRecognizers.Add(marcoTap);
            frameCarnet.Children.Add(miMarco);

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
            labelRol.Margin = (Thickness)ProvideScreenSize(new OnScreenSize { DefaultSize = "0,0,45,0", Large = "0,0,55,0" }, labelRol, View.MarginProperty);
            labelRol.SetBinding(Label.FontSizeProperty, "fuenteRol");
            labelRol.SetBinding(Label.TextColorProperty, "colorRol");
            labelRol.SetBinding(Label.TextProperty, "rol");
            frameCarnet.Children.Add(labelRol);

            CarnetPrincipal.Content = frameCarnet;
            Carnet.Content = CarnetPrincipal;
            gridContenido.Children.Add(Carnet);

            // Aviso para fijar pase
            fijarPase = new Frame
            {
                IsVisible = false,
                HasShadow = false,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(fijarPase, 1);

            var paseExterno = new StackLayout();
            var paseStack = new StackLayout();

            var paseImagenFrame = new Frame
            {
                BackgroundColor = Color.White,
                CornerRadius = 14,
                Margin = new Thickness(50, 0, 50, 0),
                HasShadow = false,
                Content = new Image { Source = "fijarPase" }
            };
            paseStack.Children.Add(paseImagenFrame);

            var paseTitulo = new Label
            {
                TextColor = Color.Black,
                FontFamily = "Nunito-ExtraBold",
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "FIJA UN PASE CAMPUSNOVA"
            };
            paseTitulo.FontSize = (double)ProvideScreenSize(new OnScreenSize { DefaultSize = "25", Large = "34" }, paseTitulo, Label.FontSizeProperty);
            paseStack.Children.Add(paseTitulo);

            var paseTexto = new Label
            {
                TextColor = Color.Black,
                FontFamily = "Nunito-Regular",
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Para poder hacer uso de sus beneficios institucionales, debe seleccionar un pase"
            };
            paseTexto.FontSize = (double)ProvideScreenSize(new OnScreenSize { DefaultSize = "15", Large = "18" }, paseTexto, Label.FontSizeProperty);
            paseStack.Children.Add(paseTexto);

            paseExterno.Children.Add(paseStack);
            fijarPase.Content = paseExterno;
            gridContenido.Children.Add(fijarPase);

            scrollview.Content = gridContenido;
            gridRaiz.Children.Add(scrollview);

            // Botón inferior
            var botonFrame = new Frame
            {
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(80, 5, 80, 20),
                CornerRadius = 8,
                Padding = new Thickness(0),
                HasShadow = false
            };
            Grid.SetRow(botonFrame, 1);

            botonFIjarDesfijar = new Button
            {
                Text = "Fijar un nuevo pase",
                BackgroundColor = Color.White,
                BorderColor = Color.FromHex("#EFEFEF"),
                TextColor = Color.FromHex("#000000"),
                CornerRadius = 8,
                BorderWidth = 1,
                FontFamily = "Nunito-SemiBold",
                ImageSource = "fijar"
            };
            botonFIjarDesfijar.FontSize = (double)ProvideScreenSize(new OnScreenSize { DefaultSize = "20", Small = "14", Medium = "14" }, botonFIjarDesfijar, Button.FontSizeProperty);
            botonFIjarDesfijar.Clicked += botonFIjarDesfijar_Clicked;
            botonFrame.Content = botonFIjarDesfijar;
            gridRaiz.Children.Add(botonFrame);

            Content = gridRaiz;
        }

        /// <summary>
        /// Gives the OnScreenSize extension the target object and property, so it can convert its
        /// string, e.g. "45,20,45,20", to that property's type.
        /// </summary>
        private object ProvideScreenSize(OnScreenSize onScreenSize, BindableObject target, BindableProperty property)
        {
            var serviceProvider = new XamlServiceProvider();
            serviceProvider.Add(typeof(IProvideValueTarget),
                new SimpleValueTargetProvider(new object[] { target, this }, property, NameScope.GetNameScope(this)));
            return ((IMarkupExtension)onScreenSize).ProvideValue(serviceProvider);
        }
    }
}
