using Xamarin.Forms;

namespace carnetdigital.Controls
{
    /// <summary>
    /// Shows an SVG bundled with the app; Source is the file name, e.g. "valido.svg".
    /// </summary>
    public class SVGImage : ContentView
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(SVGImage), default(string));

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}
