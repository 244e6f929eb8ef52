/*
 * Code-behind for a page that shows a carousel of cards with a row of indicator bars under it. The
 * constructor builds the indicators in the "ContenedorIndicadores" stack through CarouselCarnets
 * and moves the carousel to the position saved in the first PasePrincipal record, if one exists.
 * Each change of the current item recolours and resizes the indicators. The main-pass button saves
 * the current position and carousel data as a PasePrincipal record, copies the position into a
 * static property and opens a confirmation popup.
 */
using carnetdigital.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MisPasesPage : ContentPage
    {
        public StackLayout IndicatorContainer
        {
            get => indicatorcontainer;


            set
            {
                // Returning early on an equal value avoids raising PropertyChanged when nothing
                // changed.
                if (Equals(IndicatorContainer, value))
                {
                    return;
                }
                indicatorcontainer = value;
                OnPropertyChanged(nameof(IndicatorContainer));
            }
        }

        StackLayout indicatorcontainer;

        public CarouselCarnets IndicatorManager
        {
            get => indicatormanager;

            set
            {
                if (Equals(IndicatorManager, value))
                {
                    return;
                }
                indicatormanager = value;
                OnPropertyChanged(nameof(IndicatorManager));
            }
        }
        CarouselCarnets indicatormanager;

        /// <summary>
        /// Static, so the last saved position is shared by every instance and outlives this page.
        /// </summary>
        public static int posicionCarousel { get; set; }

        public MisPasesPage()
        {
            InitializeComponent();

            // The container must be found before CarouselCarnets is created, because the manager
            // receives it and adds its indicator views to it.
            IndicatorContainer = this.FindByName<StackLayout>("ContenedorIndicadores");
            IndicatorManager = new CarouselCarnets(IndicatorContainer);
            IndicatorManager.AddIndicatorViews();

            if(App.Database.GetPasePrincipalList().Count > 0)
            {
                var PasePrincipal = App.Database.GetPasePrincipalList();
                // Posicion is stored as text, so it is parsed back to an int; only the first
                // record is used.
                cvCarnets.Position = int.Parse(PasePrincipal.ElementAt(0).Posicion);
            }
        }

        private void carouselView_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {

            // IndexOf returns -1 when the current item is not in the list, so every indicator is
            // then drawn grey and 10 wide.
            var index = CarouselCarnets.lista.IndexOf(cvCarnets.CurrentItem as InfoCarouselCarnets);

            for (int i = 0; i < IndicatorContainer.Children.Count; i++)
            {
                var boxView = IndicatorContainer.Children[i] as BoxView;
                //Poner el color del indicador dependiendo de la página en que se encuentra el carrusel: 
                boxView.Color = i == index ? Color.FromHex("#96090D") : Color.LightGray;
                //Otorga la propiedad dinámica visual de que se muestren más largos los indicadores de cada página: 
                boxView.WidthRequest = i == index ? 38 : 10;
            }

        }

        async public void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new Popup.PopupBoxview());
        }

        public void btnPasePrincipal_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The first save inserts a record; later saves go through
                // DeleteAndCreatePasePrincipal with the new position and data.
                if (App.Database.GetPasePrincipalList().Count == 0)
                {
                    App.Database.SavePasePrincipal(new PasePrincipal()
                    {
                        Posicion = cvCarnets.Position.ToString(),
                        jsonCarnets = CarouselCarnets.CarouselCarnetsData.ToString()
                    });
                }
                else
                {
                    App.Database.DeleteAndCreatePasePrincipal(new PasePrincipal()
                    {
                        Posicion = cvCarnets.Position.ToString(),
                        jsonCarnets = CarouselCarnets.CarouselCarnetsData.ToString()
                    });
                }

                // The position is recorded only after the save above completes without throwing.
                posicionCarousel = cvCarnets.Position;
                PopupNavigation.Instance.PushAsync(new Popup.ConfirmacionCarnet());
            }
            catch (Exception)
            {
                // Any exception from the save ends here with a message of type 2, and no popup is
                // shown.
                Utilidades.SystemMessagge(2, "🤔 Ups... Ha ocurrido un error, intenta nuevamente.");
                return;
            }
        }
        protected override void OnAppearing()
        {
            if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                // Without internet access the whole main page is replaced, not just this page.
                Application.Current.MainPage = new VerificarConexionPage(1);
            }
        }
    }
}
