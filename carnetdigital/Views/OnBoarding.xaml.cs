/*
 * Runs a three-slide onboarding carousel with one indicator dot per slide, a next button and a
 * skip button. PositionIndex is the shared state: the next command advances it, and each change
 * re-raises NextButtontText, which picks the button label and shows or hides the skip button. On
 * the last slide the next command, and on any slide the skip command, replaces the application's
 * main page. InitializeComponent must run before any property change, because NextButtontText
 * reads the btnomitir control.
 */
using carnetdigital.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnBoarding : ContentPage, INotifyPropertyChanged
    {
        private ObservableCollection<Boarding> boardings;
        public ObservableCollection<Boarding> Boardings
        {
            get { return boardings; }
            set
            {
                if (Equals(boardings, value))
                    return;
                boardings = value;
                // The label depends on the slide count, so bindings must re-read it whenever the
                // collection is replaced.
                OnPropertyChanged("NextButtontText");
                OnPropertyChanged("Boardings");
            }
        }

        private int positionIndex;
        public int PositionIndex
        {
            get => positionIndex;
            set
            {
                if (positionIndex == value)
                    return;

                positionIndex = value;

                // The label and skip visibility depend on the position, so every move refreshes
                // them.
                OnPropertyChanged("NextButtontText");
                OnPropertyChanged("PositionIndex");
            }
        }

        public string NextButtontText
        {
            get
            {
                // With three slides, index 2 yields "Comenzar" and hides the skip button, while
                // indexes 0 and 1 yield "Continuar" and show it. This getter changes control
                // visibility as well as returning text.
                if (PositionIndex == Boardings.Count - 1)
                {
                    btnomitir.IsVisible = false;
                    return "Comenzar";
                }
                
                btnomitir.IsVisible = true;
                return "Continuar";
            }
        }

        private ICommand nextCommand;
        public ICommand NextCommand
        {
            get => nextCommand;
            set
            {
                if (Equals(nextCommand, value))
                    return;
                nextCommand = value;

                OnPropertyChanged("NextCommand");
            }
        }

        private ICommand omitirCommand;
        public ICommand OmitirCommand
        {
            get => omitirCommand;
            set
            {
                if (Equals(omitirCommand, value))
                    return;
                omitirCommand = value;

                OnPropertyChanged("OmitirCommand");
            }
        }

        public OnBoarding()
        {
            InitializeComponent();

            Boardings = new ObservableCollection<Boarding>
            {
                new Boarding
                {
                    ImagePath="boarding2.svg",
                    Header = "PASE DIGITAL UNIVERSIDAD EJEMPLO",
                    Content = "Si cuentas con más de una carrera activa o perfil institucional, escoge tu carnet de preferencia.",
                    CarouselItem=new WalkthroughItemPage()
                },
                new Boarding
                {
                    ImagePath="boarding1.svg",
                    Header = "ACCESO A INSTALACIONES",
                    Content = "Ingresa al campus y a servicios que requieran de un control de identificación digital.",
                    CarouselItem=new WalkthroughItemPage()
                },
                new Boarding
                {
                     ImagePath="boarding3.svg",
                     Header = "DATOS BÁSICOS A LA MANO",
                     Content = "Accede rápidamente a tu información básica en caso de necesitarlo para algún tramite.",
                     CarouselItem=new WalkthroughItemPage()
                }
            };

       

            // Bindings on this page now resolve against the properties above.
            BindingContext = this;

            // Dots are added in slide order, so dot i stands for slide i in the carousel handler
            // below.
            for (int i = 0; i < Boardings.Count; i++)
            {
                IndicatorContainer.Children.Add(new BoxView
                {
                    Color = Color.LightGray,
                    WidthRequest = 10,
                    HeightRequest = 10,
                    CornerRadius = 6,
                    Margin = 0
                });
            }

            foreach (var boarding in Boardings)
            {
                // Each slide view binds to its own Boarding, which supplies its image, header and
                // content.
                boarding.CarouselItem.BindingContext = boarding;
            }

            NextCommand = new Command(Next);
            // StartMainPage takes no parameter, so this uses the Command constructor that takes a
            // parameterless action.
            OmitirCommand = new Command(StartMainPage);
        }

        private void carouselView_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // IndexOf returns -1 when the current item is null or not a Boarding, and then no dot
            // is highlighted.
            var index = Boardings.IndexOf(carouselView.CurrentItem as Boarding);
            for (int i = 0; i < IndicatorContainer.Children.Count; i++)
            {
                var indicatorBoxview = IndicatorContainer.Children[i] as BoxView;
                // The current dot gets the accent color and a width of 30; the others stay grey at
                // 10.
                indicatorBoxview.Color = i == index ? Color.FromHex("#96090D") : Color.FromHex("#CACBD5");
                indicatorBoxview.WidthRequest = i == index ? 30 : 10;
            }
        }

        private void Next(object obj)
        {
            // With three slides, presses move the index 0 to 1 to 2, and a press at 2 leaves the
            // onboarding.
            if (PositionIndex < Boardings.Count - 1)
                PositionIndex++;
            else
                StartMainPage();
        }

        private void StartMainPage()
        {
            // Replacing MainPage drops this page, so there is no way back to it.
            Application.Current.MainPage = new CarnetDigitalPage();           
        }
    }
}
