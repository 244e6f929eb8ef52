/*
 * Converts a value, usually a string from markup, into a target type. It tries a cached converter
 * first, then enum parsing, then a converter named on a Xamarin.Forms type, then a font-size rule,
 * and finally a general conversion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace carnetdigital.Extensions
{
    public static class ValueConversionExtensions
    {
        /// <summary>
        /// Holds converters per target type, filled only from the Xamarin.Forms attribute branch.
        /// </summary>
        private static Dictionary<Type, TypeConverter> _converter = new Dictionary<Type, TypeConverter>();

        public static object ConvertTo(this object value, Type toType, BindableProperty bindableProperty)

        {
            TypeConverter converter;
            // Every branch before the final one casts value to string, so non-string input throws
            // there.
            if (_converter.TryGetValue(toType, out converter))
                return converter.ConvertFromInvariantString((string)value);
            if (toType.IsEnum)
                return Enum.Parse(toType, (string)value);
            // The converter is built and cached once per type, and later calls hit the lookup
            // above.
            if (toType.Namespace.StartsWith("Xamarin.Forms"))
            {
                var attribute = toType.GetCustomAttribute<TypeConverterAttribute>(true);
                if (attribute?.ConverterTypeName != null)
                {
                    converter = (TypeConverter)Activator.CreateInstance(Type.GetType(attribute.ConverterTypeName));
                    _converter.Add(toType, converter);
                    return converter.ConvertFromInvariantString((string)value);
                }
            }
            // This lets a double "FontSize" property accept named sizes. The property name is
            // matched without regard to case.
            if (bindableProperty != null && toType == typeof(double) && bindableProperty.PropertyName.Equals("FontSize", StringComparison.InvariantCultureIgnoreCase))
                return new FontSizeConverter().ConvertFromInvariantString((string)value);

            // With the invariant culture, "12.5" becomes 12.5 whatever the device locale.
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            }
        
    }
}
