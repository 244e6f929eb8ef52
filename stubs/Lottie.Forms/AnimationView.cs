// Stand-in for the Lottie.Forms package (not served here): a view that holds the animation
// settings that the app gives it and plays nothing.
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum RepeatMode { Restart, Reverse, Infinite }

    public class AnimationView : View
    {
        public object Animation { get; set; }
        public bool AutoPlay { get; set; }
        public RepeatMode RepeatMode { get; set; }
        public int RepeatCount { get; set; }
    }
}
