/*
 * Acts as a trigger action on an ImageButton, flipping a hide/show flag and swapping the button's
 * image each time it fires. HidePassword begins true, and listeners get PropertyChanged when it or
 * either icon name changes.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace carnetdigital
{
    class ShowPasswordTriggerAction : TriggerAction<ImageButton>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private string _showIcon;
        public string ShowIcon
        {
            get => _showIcon;
            set
            {
                // Ordinal comparison, so assigning the same string, or null when already null,
                // raises nothing.
                if (string.Equals(_showIcon, value, System.StringComparison.Ordinal))
                    return;
                _showIcon = value;
                OnPropertyChanged(nameof(ShowIcon));
            }
        }

        private string _hideIcon;
        public string HideIcon
        {
            get => _hideIcon;
            set
            {
                if (string.Equals(_hideIcon, value, System.StringComparison.Ordinal))
                    return;
                _hideIcon = value;
                OnPropertyChanged(nameof(HideIcon));
            }
        }

        /// <summary>
        /// Starts true, so the first Invoke sets ShowIcon.
        /// </summary>
        bool _hidepassword = true;
        public bool HidePassword
        {
            get => _hidepassword;
            set
            {
                if (_hidepassword != value)
                {
                    _hidepassword = value;
                    OnPropertyChanged(nameof(HidePassword));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HidePassword"));
                }
            }
        }

        protected override void Invoke(ImageButton sender)
        {
            // The image is chosen from the state before the flip: with HidePassword true, Source
            // becomes ShowIcon and the flag turns false; the next call sets HideIcon and turns it
            // back to true.
            sender.Source = (HidePassword) ? ShowIcon : HideIcon;
            HidePassword = !HidePassword;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
