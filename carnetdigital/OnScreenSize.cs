using System;
using System.Reflection;
using carnetdigital.Enums;
using carnetdigital.Extensions;
using carnetdigital.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "carnetdigital")]

namespace carnetdigital
{
    /// <summary>
    /// Da a una propiedad el valor escrito para el tamaño de pantalla del dispositivo, o DefaultSize
    /// cuando ese tamaño no tiene valor propio. Los valores son texto y se convierten al tipo de la
    /// propiedad.
    /// </summary>
    public class OnScreenSize : IMarkupExtension
    {
        static ScreenInfo pantalla;

        public string DefaultSize { get; set; }
        public string ExtraSmall { get; set; }
        public string Small { get; set; }
        public string Medium { get; set; }
        public string Large { get; set; }
        public string ExtraLarge { get; set; }

        /// <summary>
        /// El tamaño se calcula una vez, por el ancho en unidades independientes del dispositivo.
        /// </summary>
        public static ScreenInfo Pantalla
        {
            get
            {
                if (pantalla == null)
                {
                    var info = DeviceDisplay.MainDisplayInfo;
                    int ancho = (int)(info.Width / info.Density);
                    int alto = (int)(info.Height / info.Density);
                    eScreenSizes tamano = ancho <= 320 ? eScreenSizes.ExtraSmall
                        : ancho <= 360 ? eScreenSizes.Small
                        : ancho <= 414 ? eScreenSizes.Medium
                        : ancho <= 600 ? eScreenSizes.Large
                        : eScreenSizes.ExtraLarge;
                    pantalla = new ScreenInfo(ancho, alto, tamano);
                }
                return pantalla;
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var destino = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            var propiedad = destino.TargetProperty as BindableProperty;
            Type tipo = propiedad?.ReturnType ?? ((PropertyInfo)destino.TargetProperty).PropertyType;

            string valor = null;
            switch (Pantalla.ScreenSize)
            {
                case eScreenSizes.ExtraSmall: valor = ExtraSmall; break;
                case eScreenSizes.Small: valor = Small; break;
                case eScreenSizes.Medium: valor = Medium; break;
                case eScreenSizes.Large: valor = Large; break;
                case eScreenSizes.ExtraLarge: valor = ExtraLarge; break;
            }
            return (valor ?? DefaultSize).ConvertTo(tipo, propiedad);
        }
    }
}
