/*
 * View model for a three-page onboarding carousel. The view binds PositionIndex, the button text
 * and the two commands. Next moves through the pages, and either command ends by replacing the
 * app's main page.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using carnetdigital.Views;
using Xamarin.Forms;

namespace carnetdigital.Models
{
    public class OnBoardingModelo : INotifyPropertyChanged
    {
        private ObservableCollection<Boarding> boardings;
        private int positionIndex;
        private ICommand nextCommand;
        private ICommand omitirCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The button text depends on the item count, so it is refreshed whenever the list is
        /// replaced.
        /// </summary>
        public ObservableCollection<Boarding> Boardings
        {
            get => boardings; set
            {
                if (Equals(boardings, value)) return;
                boardings = value;
                OnPropertyChanged(nameof(NextButtontText));
                OnPropertyChanged(nameof(Boardings));
            }
        }
        /// <summary>
        /// Changing the index also re-raises NextButtontText so the button label follows the page.
        /// Setting the same value raises nothing.
        /// </summary>
        public int PositionIndex
        {
            get => positionIndex;
            set
            {
                if (positionIndex == value) return;
                positionIndex = value;
                OnPropertyChanged(nameof(NextButtontText));
                OnPropertyChanged(nameof(PositionIndex));
            }
        }
        /// <summary>
        /// With three items, indexes 0 and 1 give "Continuar" and index 2 gives "Comenzar".
        /// </summary>
        public string NextButtontText
        {
            get
            {
                if (PositionIndex == Boardings.Count - 1)
                    return "Comenzar";

                return "Continuar";
            }
        }
        public ICommand NextCommand { get => nextCommand; set { if (Equals(nextCommand, value)) return; nextCommand = value; OnPropertyChanged(nameof(NextCommand)); } }
        public ICommand OmitirCommand { get => omitirCommand; set { if (Equals(omitirCommand, value)) return; omitirCommand = value; OnPropertyChanged(nameof(OmitirCommand)); } }

        public OnBoardingModelo()
        {
            Boardings = new ObservableCollection<Boarding>()
            {
                new Boarding(){ImagePath="boarding2.svg",Header="PASE DIGITAL DORDELIX", Content = "Si cuentas con más de una carrera activa o perfil institucional, escoge tu carnet de preferencia.",CarouselItem = new WalkthroughItemPage()},
                new Boarding(){ImagePath="boarding1.svg",Header="ACCESO A INSTALACIONES", Content = "Ingresa al campus y a servicios que requieran de un control de identificación digital.",CarouselItem = new WalkthroughItemPage()},
                new Boarding(){ImagePath="boarding3.svg",Header="DATOS BÁSICOS A LA MANO", Content = "Accede rápidamente a tu información básica en caso de necesitarlo para algún tramite.",CarouselItem = new WalkthroughItemPage()}
            };

            // Each carousel page binds to its own item to show its image and texts.
            foreach (var boarding in Boardings)
                boarding.CarouselItem.BindingContext = boarding;

            NextCommand = new Command(Next);
            // Skipping goes straight to the main page whatever the current index is.
            OmitirCommand = new Command(StartMainPage);
        }
        void StartMainPage() => Xamarin.Forms.Application.Current.MainPage = new CarnetDigitalPage();
        /// <summary>
        /// With three items, Next moves 0 to 1 to 2, and a Next at index 2 opens the main page.
        /// </summary>
        void Next(object obj)
        {
            if (PositionIndex < Boardings.Count - 1)
            {
                PositionIndex++;
                return;
            }
            StartMainPage();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
