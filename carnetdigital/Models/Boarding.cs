/*
 * Plain data holder pairing an image path, header and content strings with a Xamarin.Forms View.
 */
using Xamarin.Forms;

namespace carnetdigital.Models
{
    public class Boarding
    {
        public string ImagePath { get; set; }
        public string Header { get; set; }
        public string Content { get; set; }

        public View CarouselItem { get; set; }
    }
}
