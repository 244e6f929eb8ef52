/*
 * Shows a help page whose carousel steps through four guideline cards, with a row of bars beneath
 * it that tracks the carousel position. The constructor fills Images and binds the page to itself,
 * then adds one gray bar per image to IndicatorContainer, so bar i pairs with image i. The
 * CurrentItemChanged handler relies on that pairing to turn the matching bar green. The two
 * buttons close the modal page or open an external support page.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoporteYAyuda : ContentPage
    {
        ObservableCollection<ImageModel> images;

        public ObservableCollection<ImageModel> Images { get => images;
            set
            {
                // Skips the change notification when the same collection is assigned again, so
                // bindings refresh only on a real replacement.
                if (Equals(images, value))
                    return;
                images = value;
                OnPropertyChanged(nameof(Images));
            }
        }

        public SoporteYAyuda()
        {
            InitializeComponent();
            Images = new ObservableCollection<ImageModel>
            {
                new ImageModel { ImageSource = "soporte.svg", Titulo = "Ambiente positivo", Subtitulo = "Maneja un lenguaje en tono moderado, de manera clara y precisa.", TranslationY = 0 },
                new ImageModel { ImageSource = "soporte2.svg", Titulo = "Contenido apropiado", Subtitulo = "No compartas contenido inapropiado o ilegal.", TranslationY = 0 },
                new ImageModel { ImageSource = "soporte3.svg", Titulo = "Sé discreto", Subtitulo = "Respeta la privacidad, no compartas información confidencial", TranslationY = 17 },
                new ImageModel { ImageSource = "soporte4.svg", Titulo = "Uso responsable", Subtitulo = "Participa con contenido relacionado de acuerdo al propósito del grupo.", TranslationY = 0 }
            };
            // Binds the page to itself so that XAML bindings resolve against this page's
            // properties, including Images.
            BindingContext = this;

            // Creating an indicator for every image
            for (int i = 0; i < Images.Count; i++)
            {
                // The bars all request the same fill, so they split the container width evenly,
                // one bar per image.
                var boxView = new BoxView
                {
                    Color = Color.LightGray,
                    HeightRequest = 5,
                    CornerRadius = 6,
                    Margin = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                IndicatorContainer.Children.Add(boxView);
            }

            NavigationPage.SetHasNavigationBar(this, true);
        }

        void carouselView_CurrentItemChanged(System.Object sender, Xamarin.Forms.CurrentItemChangedEventArgs e)
        {
            // IndexOf returns -1 when the current item is null or not in Images, and in that case
            // every bar stays gray.
            var index = Images.IndexOf(carouselView.CurrentItem as ImageModel);

            // This update the currrent indicator position
            for (int i = 0; i < IndicatorContainer.Children.Count; i++)
                (IndicatorContainer.Children[i] as BoxView).Color = (i == index ? Color.FromHex("#01A63E") : Color.LightGray);
        }

        async void OnBackButtonClicked(object sender, EventArgs e)
        {
            // Closes this page by popping the modal stack rather than the navigation stack.
            await Navigation.PopModalAsync();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Hands the support address to the platform's default handler for web links, normally
            // the browser.
            Launcher.OpenAsync(new Uri("https://www.university.example/canales-atencion/tecnologia/"));
        }
    }
}
