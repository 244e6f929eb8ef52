/*
 * A Picker subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace carnetdigital.Controls
{
    public class BorderlessPicker : Picker
    {
        public BorderlessPicker()
        {
        }
    }
}
