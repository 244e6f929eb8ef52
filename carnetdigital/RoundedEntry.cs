using Xamarin.Forms;

namespace carnetdigital
{
    /// <summary>
    /// Entry drawn inside a rounded PancakeView; the rounding comes from that parent.
    /// </summary>
    public class RoundedEntry : Entry
    {
        public RoundedEntry() : base()
        {

        }
    }
}
