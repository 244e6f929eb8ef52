/*
 * A one-way binding converter that turns a URL string into an image source, using the SVG source
 * for SVG paths and a plain URI source otherwise.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Svg;

namespace carnetdigital.Controls
{
    public class UrlToImageSourceConverter: IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // Any value that is not a string, including null, gives null, so the bound image shows
            // nothing.
            if( value is string path )
            {
                // The string must be an absolute URI, or the Uri constructor throws.
                var uri = new Uri(path);
                // AbsolutePath leaves out the query, and the check ignores case, so
                // "/icons/a.SVG?v=2" still counts as SVG.
                if( uri.AbsolutePath.ToLowerInvariant().EndsWith( ".svg" ) )
                    return SvgImageSource.FromSvgUri(path, 21, 16, default(Color));

                return ImageSource.FromUri(uri);
            }
            return null;
        }

        /// <summary>
        /// Only source-to-target binding is supported.
        /// </summary>
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException();
        }
    }
}
