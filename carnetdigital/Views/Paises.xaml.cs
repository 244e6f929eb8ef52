/*
 * Shows a popup listing countries as radio buttons, each with an SVG flag and the name with its
 * dialing code, built from the data returned by EditarPerfil.ConsultarPaises. It shares state
 * through the static InfoEditarPerfil: a flag that stops the list from being built again, the list
 * of created buttons, the selected country's id and text, and a reference to this page. Checking a
 * button records the choice there. Closing the popup through the back or select button first asks
 * the phone-editing page to refresh its flag, then pops the popup.
 */
using carnetdigital.Controls;
using carnetdigital.Models;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Svg;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Paises : PopupPage
    {
        public Paises()
        {
            InitializeComponent();
            // The list is built only while the shared flag is unset; it is set only after a
            // successful build, so a failed load is retried the next time the page is created.
            if (!InfoEditarPerfil.yaSeGeneraronRadioButtons)
            {
                listadopaises();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Registers this instance so other pages can reach it through InfoEditarPerfil.
            InfoEditarPerfil.paisespage = this;
        }

        async void OnBackButtonClicked(object sender, EventArgs e)
        {
            // Refreshes the flag on the phone-editing page before the popup closes, so the
            // selection stored in InfoEditarPerfil is applied first.
            InfoEditarPerfil.EditarCelularPage.ActualizarBandera();
            await PopupNavigation.Instance.PopAsync(true);
        }

        void listadopaises()
        {
            try
            {
                EditarPerfil objeto = new EditarPerfil();
                JObject data = objeto.ConsultarPaises();
                JArray array = new JArray();
                if (data == null)
                {
                    // A null response is turned into an exception so the single catch below
                    // reports it like any other failure.
                    throw new System.Exception("API");
                }

                // If "Data" is missing or is not an array, the cast or the loop throws, and the
                // catch shows the error instead of crashing.
                array = (JArray)data["Data"];

                
                for (int i = 0; i < array.Count; i++)
                {
                    JObject ItemPais = (JObject)array[i];
                    var idValue = ItemPais["Paisid"].Value<string>();
                    var nombeValue = ItemPais["Paisnombre"].Value<string>();
                    var abreviatura = ItemPais["Paisabreviatura2"].Value<string>();
                    // Wraps the dialing code in brackets, for example "57" becomes "(+57)".
                    var indicativo = "(+" + ItemPais["Paisindicativo"].Value<string>() + ")";
                    // The flag file is chosen by the country's Paisabreviatura2 value, which is
                    // also appended to the AutomationId below.
                    var urlImage = "https://files.example/scripts/flag-icon-css-master/flags/4x3/" + ItemPais["Paisabreviatura2"].Value<string>() + ".svg";

                    StackLayout stack = new StackLayout
                    {
                        Margin = 0,
                        Padding = 0,
                    };

                    Grid grid = new Grid
                    {
                        RowDefinitions =
                        {
                            new RowDefinition
                            {
                                Height = GridLength.Auto
                            },
                        },
                        ColumnDefinitions =
                        {
                            new ColumnDefinition
                            {
                                Width = GridLength.Auto
                            },
                            new ColumnDefinition
                            {
                                Width = GridLength.Auto
                            },
                        },
                        Margin = 0,
                        Padding = 0
                    };

                    // The image and the label have no column set, so both sit in the first grid
                    // cell. The label's 40-unit left margin moves its text past the image, which
                    // is 21 wide with a 10-unit offset.
                    Image image = new Image
                    {
                        Source = SvgImageSource.FromSvgUri(urlImage, 21, 16, default(Xamarin.Forms.Color)),
                        Margin = new Thickness(10, 0, 0, 0),
                        WidthRequest = 21,
                        HorizontalOptions = LayoutOptions.Start,
                        Background = Xamarin.Forms.Color.AliceBlue,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                    };

                    Label label1 = new Label
                    {
                        FontFamily = "Nunito-Regular",
                        FontSize = 14,
                        TextColor = Xamarin.Forms.Color.FromHex("#606063"),
                        Text = Utilidades.ToProper(nombeValue) + " " + indicativo,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(40, 0, 0, 0)
                    };

                    grid.Children.Add(image);
                    grid.Children.Add(label1);
                    
                    stack.Children.Add(grid);
                    //RadioButton objeto
                    RadioButton Item = new RadioButton
                    {
                        Value = idValue,
                        Content = stack,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        BorderWidth = 1,
                        Margin = 0,
                        Padding = 0,
                        AutomationId = Utilidades.ToProper(nombeValue) + " " + indicativo + abreviatura
                    };

                    Item.CheckedChanged += Item_CheckedChanged;
                    stackContainer.Children.Add(Item);

                    //Agregar radio button a la lista para modificar su estado cuando no esten seleccionados
                    InfoEditarPerfil.listaRadioButton.Add(Item);
                }
                InfoEditarPerfil.yaSeGeneraronRadioButtons = true;
            }
            catch (Exception ex)
            {
                Utilidades.SystemMessagge(2, ex.Message);
            }
        }

        void Item_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // CheckedChanged also fires when a button is unchecked, so only the newly checked
            // button writes the shared id and text.
            if (rb.IsChecked == true) {
                InfoEditarPerfil.id = rb.Value.ToString();
                InfoEditarPerfil.text = rb.AutomationId;
            }
        }

        async void ScrollView_Scrolled(System.Object sender, Xamarin.Forms.ScrolledEventArgs e)
        {
            // For example, a title 80 high gives a threshold of 65. At ScrollY 70 the header
            // slides into view with dark text. Below 5 it slides to -50 and turns transparent.
            // Between 5 and 65 nothing changes.
            double heightPortada = tituloPagina.Height - 15;

            if (e.ScrollY > heightPortada)
            {
                labelHeader.TextColor = Color.FromHex("#242421");
                await labelHeader.TranslateTo(0, -1, 200, Easing.SinOut);
            }
            else if (e.ScrollY < 5)
            {
                await labelHeader.TranslateTo(0, -50, 200, Easing.SinIn);
                labelHeader.TextColor = Color.Transparent;
            }
        }

        void FocusEventUsername(object sender, FocusEventArgs e)
        {
            // The frame border is highlighted while the search box has focus and returns to grey
            // when focus leaves.
            frameUsername.BorderColor = Color.FromHex("#EDB804");
        }
        void UnfocusEventUsername(object sender, FocusEventArgs e)
        {
            frameUsername.BorderColor = Color.FromHex("#DBDBDB");
            var getUsername = txtBuscarUnPais.Text;
        }

        async void btnSeleccionar_Clicked(object sender, EventArgs e)
        {
            // Works the same way as the back button: the flag is refreshed, then the popup closes.
            InfoEditarPerfil.EditarCelularPage.ActualizarBandera();
            await PopupNavigation.Instance.PopAsync(true);
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // Opens PoliticasPage modally on the main page's navigation stack rather than inside
            // the popup stack.
            await Application.Current.MainPage.Navigation.PushModalAsync(new PoliticasPage());
        }

    }
}
