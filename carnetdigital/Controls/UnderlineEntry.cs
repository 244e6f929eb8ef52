/*
 * Defines two Entry subclasses: one adds nothing to Entry, and the other adds bindable LineColor
 * and CenterText properties. Their values live in the BindableProperty store, so XAML, styles and
 * bindings can set them like any built-in Entry property.
 */
using Xamarin.Forms;

namespace carnetdigital.Controls
{
    public class UnderlineEntry : Entry
    {
        public UnderlineEntry() : base()
        {

        }

    }
}

namespace carnetdigital
{

    public class UnderlineEntryAmarillo : Entry
    {
        /// <summary>
        /// Defaults to Color.Transparent and binds TwoWay unless a binding asks for another mode.
        /// </summary>
        public static readonly BindableProperty LineColorProperty =
                BindableProperty.Create("LineColor",
                    typeof(Color),
                    typeof(UnderlineEntryAmarillo),
                    Color.Transparent, BindingMode.TwoWay
                );

        public Color LineColor
        {
            get { return (Color)GetValue(LineColorProperty); }
            set
            {
                // An equal value returns early, so nothing is stored or raised again; bindings
                // call SetValue directly and never pass through this check.
                if (LineColor == value)
                    return;

                SetValue(LineColorProperty, value);
                OnPropertyChanged(nameof(LineColor));
            }
        }

        /// <summary>
        /// Defaults to false and, like LineColor, binds TwoWay by default.
        /// </summary>
        public static readonly BindableProperty CenterTextProperty =
                BindableProperty.Create("CenterText",
                    typeof(bool),
                    typeof(UnderlineEntryAmarillo),
                    false, BindingMode.TwoWay
                );

        public bool CenterText
        {
            get { return (bool)GetValue(CenterTextProperty); }
            set
            {
                if (CenterText == value)
                    return;

                SetValue(CenterTextProperty, value);
                OnPropertyChanged(nameof(CenterText));
            }
        }

        public UnderlineEntryAmarillo() : base()
        {

        }

    }

}
