/*
 * Builds the item template for the help page's cards: each card is a rounded dark-green frame
 * around a two-column grid, with title and subtitle text on the left and an SVG image on the
 * right. Every binding is by property name, so items need Titulo, Subtitulo, ImageSource and
 * TranslationY, the four properties ImageModel carries.
 */
using carnetdigital.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    public partial class SoporteYAyuda : ContentPage
    {
        private DataTemplate CreateItemTemplate()
        {
            // The factory overload runs this lambda for each realized item, so every card gets its
            // own controls.
            return new DataTemplate(() =>
            {
                var tituloLabel = new Label
                {
                    FontFamily = "Nunito-Bold",
                    FontSize = 16,
                    TextColor = Color.White
                };
                tituloLabel.SetBinding(Label.TextProperty, "Titulo");

                var subtituloLabel = new Label
                {
                    FontFamily = "Nunito-Regular",
                    FontSize = 12,
                    TextColor = Color.White
                };
                subtituloLabel.SetBinding(Label.TextProperty, "Subtitulo");

                var textos = new StackLayout
                {
                    Margin = new Thickness(24, 20, 0, 0)
                };
                Grid.SetColumn(textos, 0);
                textos.Children.Add(tituloLabel);
                textos.Children.Add(subtituloLabel);

                var imagen = new SVGImage
                {
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 120,
                    WidthRequest = 120
                };
                Grid.SetColumn(imagen, 1);
                // TranslationY moves the image after layout, so a value of 10 draws it 10 units
                // lower without resizing the row.
                imagen.SetBinding(VisualElement.TranslationYProperty, "TranslationY");
                imagen.SetBinding(SVGImage.SourceProperty, "ImageSource");

                // Star widths split the grid width 30:20, e.g. 300 units wide gives 180 to the
                // text and 120 to the image.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) }
                    }
                };
                grid.Children.Add(textos);
                grid.Children.Add(imagen);

                var frame = new Frame
                {
                    HasShadow = false,
                    Margin = new Thickness(5, 0, 5, 0),
                    Padding = new Thickness(0),
                    CornerRadius = 12,
                    BackgroundColor = Color.FromRgb(11, 83, 74),
                    Content = grid
                };

                return new ContentView { Content = frame };
            });
        }

        /// <summary>
        /// Property names must match the binding paths above; renaming one leaves that field
        /// unbound without an exception.
        /// </summary>
        public class ImageModel
        {
            public string ImageSource { get; set; }
            public string Titulo { get; set; }
            public string Subtitulo { get; set; }
            public int TranslationY { get; set; }        
        }

    }
}
