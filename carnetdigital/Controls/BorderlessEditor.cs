/*
 * An Editor subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace carnetdigital.Controls
{
    public class BorderlessEditor : Editor
    {
        public BorderlessEditor()
        {
        }
    }
}
