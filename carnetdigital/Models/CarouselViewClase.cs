/*
 * Carries one integer step value, Paso, with a public getter and setter.
 */
using Xamarin.Forms;

namespace carnetdigital.Models
{
    public class CarouselViewClase
    {
        public int Paso { get; set; }
    }
}
