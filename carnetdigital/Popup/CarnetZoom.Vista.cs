/*
 * Builds the popup's card in code: a tappable stack holds a rounded card with top, bottom and side
 * sections, plus a rotated role label. Most texts, colors and visibilities bind by path to the
 * page's own properties through EnlaceLocal. ValorSegunPantalla resolves margins and widths that
 * depend on screen size.
 */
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
using Xamarin.Essentials;
using carnetdigital.Controls;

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

        private Binding EnlaceLocal(string ruta)
        {
            // With the page as source, each path resolves against this page's properties, whatever
            // BindingContext is set.
            return new Binding(ruta, source: this);
        }

        private static object ValorSegunPantalla(IMarkupExtension extension, object destino, BindableProperty propiedad)
        {
            var proveedor = new XamlServiceProvider();
            // Gives the extension its target element and property, so a string such as
            // "30,0,30,40" becomes that property's type before the caller casts it.
            proveedor.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new[] { destino }, propiedad, null));
            return extension.ProvideValue(proveedor);
        }

    }
}
