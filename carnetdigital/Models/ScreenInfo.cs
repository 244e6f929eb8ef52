/*
 * Screen dimensions with a size category. The size is fixed at construction, while the category
 * can change.
 */
namespace carnetdigital.Models
{
    public class ScreenInfo
    {
        public ScreenInfo(int width, int height, Enums.eScreenSizes screenSize)
        {
            ScreenSize = screenSize; Width = width; Height = height;
        }

        public Enums.eScreenSizes ScreenSize { get; set; }
        public int Width { get; }
        public int Height { get; }
    }
}
