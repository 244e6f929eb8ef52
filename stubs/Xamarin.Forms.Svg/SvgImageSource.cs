// Stand-in for the Xamarin.Forms.Svg package (not served here): an SVG address becomes a plain
// image source for that address; nothing is rasterised.
using System;

namespace Xamarin.Forms.Svg
{
    public static class SvgImageSource
    {
        public static ImageSource FromSvgUri(string uri, double width, double height, Color color) =>
            ImageSource.FromUri(new Uri(uri));
    }
}
