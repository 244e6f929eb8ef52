/*
 * Drives the login screen: it shows a brand logo that matches the system theme, colors the input
 * frames on focus, and runs the sign-in flow. On submit, the page checks for internet access and
 * empty fields, then shows a loading popup. After a one-second wait on a background task, it
 * authenticates on the main thread. The username is stripped of diacritics and lowercased, then
 * passed with the password to Login.Authenticate, and Login.Logged decides the outcome. Success
 * runs a one-time database setup guarded by the static PrimeraCarga flag, refreshes data and swaps
 * the main page to OnBoarding. Failure paints the frames red and shows an error line.
 */
using carnetdigital.Models;
using carnetdigital.Popup;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Static, so it survives across LoginPage instances. It turns true after the first
        /// successful log-in's database setup, and later log-ins in the same process skip that
        /// setup.
        /// </summary>
        public static bool PrimeraCarga { get; set; }
        public LoginPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            ConexionInternet.ConnectivityTest();
            // The handler is detached when a log-in replaces this page.
            Application.Current.RequestedThemeChanged += Current_RequestedThemeChanged;



            // Any theme other than Light, including Unspecified, gets the dark logo.
            if (Application.Current.RequestedTheme == OSAppTheme.Light)
            {
                var logo = new Controls.SVGImage
                {
                    Source = "marca.svg",
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 130,
                    HeightRequest = 130
                };
                marca.Children.Add(logo);
            }
            else
            {

                var logo = new Controls.SVGImage
                {
                    Source = "marcaDark.svg",
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 130,
                    HeightRequest = 130
                };
                marca.Children.Add(logo);
            }

        }

        void Current_RequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
        {
            // The handler trusts the event's theme rather than re-reading Application.Current,
            // mirroring the constructor's Light-versus-everything-else split.
            if (e.RequestedTheme == OSAppTheme.Light)
            {
                // Removing index 0 assumes the logo added by the constructor, or by a previous
                // theme change, is the first child of marca. Each change removes one logo and adds
                // one, so the count stays steady.
                marca.Children.RemoveAt(0);

                var logo = new Controls.SVGImage
                {
                    Source = "marca.svg",
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 130,
                    HeightRequest = 130
                };
                marca.Children.Add(logo);
            }
            else
            {
                marca.Children.RemoveAt(0);

                var logo = new Controls.SVGImage
                {
                    Source = "marcaDark.svg",
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 130,
                    HeightRequest = 130
                };
                marca.Children.Add(logo);
            }
        }

        private void FocusEventUsername(object sender, FocusEventArgs e)
        {
            // Gold border while the username field has focus; the unfocus handler restores the
            // neutral grey.
            frameUsername.BorderColor = Color.FromHex("#EDB804");
        }

        private void UnfocusEventUsername(object sender, FocusEventArgs e)
        {
            frameUsername.BorderColor = Color.FromHex("#DBDBDB");
        }

        private void FocusEventPassWord(object sender, FocusEventArgs e)
        {
            framePassword.BorderColor = Color.FromHex("#EDB804");

        }
        private void UnfocusEventPassword(object sender, FocusEventArgs e)
        {
            framePassword.BorderColor = Color.FromHex("#DBDBDB");
        }

        /// <summary>
        /// Returns true only when Login.Logged is set after the call. Any exception from the
        /// request is swallowed and reported as false, so the caller shows the same
        /// invalid-credentials message for network or server errors.
        /// </summary>
        private bool Authenticate()
        {
            try
            {
                Login.Authenticate(new LoginRequest(RemoveDiacritics(txtUsuario.Text), txtPassword.Text));
                if (Login.Logged)
                {
                    // On success the "CLOSE" message is sent from here, while on failure the
                    // caller sends it. Either way, subscribers hear it once per attempt.
                    MessagingCenter.Send<LoginPage>(this, "CLOSE");
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Decomposes to FormD so accents become separate combining marks, drops those marks, then
        /// recomposes and lowercases. For example, "José" becomes "Jose" plus a combining acute,
        /// the mark is dropped, and the result is "jose". A null text throws, which is why callers
        /// check for empty input first.
        /// </summary>
        public string RemoveDiacritics(string text)
        {
            string withDiacritics = text.Normalize(NormalizationForm.FormD);
            StringBuilder result = new StringBuilder();

            foreach (char c in withDiacritics)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    result.Append(c);
                }
            }
            // ToLower uses the current culture, so casing follows the device's locale.
            return result.ToString().Normalize(NormalizationForm.FormC).ToLower();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only full Internet access passes; Local, ConstrainedInternet or None fall to the
                // offline message.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {

                    // A field never typed in holds null, and a cleared one an empty string; both
                    // are rejected here.
                    if (string.IsNullOrEmpty(txtUsuario.Text) || string.IsNullOrEmpty(txtPassword.Text))
                    {
                        Utilidades.SystemMessagge(2, "¡Espera, faltó algo!", "Para poder ingresar debes digitar tus datos de acceso");
                    }
                    else
                    {
                        LoadingPopup loading = new LoadingPopup();
                        // The popup is awaited onto the screen before any work starts, so it is
                        // visible during the delay.
                        await PopupNavigation.Instance.PushAsync(loading, true);

                        // The sleep runs on a pool thread to keep the UI responsive. Everything
                        // touching controls is then marshalled back through
                        // BeginInvokeOnMainThread, because Xamarin.Forms views must be changed on
                        // the main thread.
                        await System.Threading.Tasks.Task.Factory.StartNew(() =>
                           {
                               Thread.Sleep(1000);

                               Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                               {
                                   if (Authenticate())
                                   {
                                       error.IsVisible = true;
                                       frameUsername.BorderColor = Color.FromHex("#307F4A");
                                       framePassword.BorderColor = Color.FromHex("#307F4A");
                                       spanError.TextColor = Color.FromHex("#307F4A");
                                       svgAlerta.Source = "valido.svg";
                                       spanError.Text = "Usuario Dordelix valído";

                                       // The first-load block validates the local database, reads
                                       // the application list and saves an Aplicacion row for the
                                       // signed-in person before setting the flag.
                                       if (!PrimeraCarga)
                                       {
                                           App.ValidateStateBD();
                                           App.Database.GetAplicacionList();
                                           App.Database.SaveAplicacion(new Aplicacion
                                           {
                                               Personaid = Login.DatosUsuario.Personaid
                                           });


                                           PrimeraCarga = true;
                                       }
                                       // The null check uses Login.Personaid, while the refresh
                                       // argument comes from Login.DatosUsuario.Personaid.
                                       if (Login.Personaid != null)
                                       {
                                           App.RefreshDataBase(Login.DatosUsuario.Personaid);
                                       }


                                       spanError.Text = $"Usuario Dordelix valído.";
                                       svgAlerta.Source = "valido.svg";
                                       // Assigning MainPage discards this page as the root, so the
                                       // success styling set above is only briefly, if ever, seen.
                                       Application.Current.MainPage = new OnBoarding();
                                       Application.Current.RequestedThemeChanged -= Current_RequestedThemeChanged;
                                   }
                                   else
                                   {
                                       MessagingCenter.Send<LoginPage>(this, "CLOSE");
                                       error.IsVisible = true;
                                       frameUsername.BorderColor = Color.FromHex("#E73F3F");
                                       framePassword.BorderColor = Color.FromHex("#E73F3F");
                                       spanError.TextColor = Color.FromHex("#E73F3F");
                                       svgAlerta.Source = "error.svg";
                                       spanError.Text = "Usuario o contraseña invalido.";
                                   }
                               });
                           });
                    }
                }
                else
                {
                    // Shown without the loading popup, since the popup is pushed only after the
                    // connectivity and field checks pass.
                    Utilidades.SystemMessagge(4, "¡Algo no resulto bien!", "Parece que no estas conectado a internet, Comprueba tu conexión.");
                }

            }
            catch (Exception)
            {
                // Covers failures up to the point the background task is awaited, such as pushing
                // the popup.
                Utilidades.SystemMessagge(2, "🤔 Ups... Ha ocurrido un error, intenta nuevamente.");
            }

        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Opened modally on top of the current main page, so closing it returns to this login
            // screen.
            await Application.Current.MainPage.Navigation.PushModalAsync(new PoliticasPage());
        }

        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushModalAsync(new TerminosYCondiciones());
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            // Reuses the button's handler, so this tap runs the same validation and login flow.
            Button_Clicked(sender, e);
        }

        private async void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            // Also pushed modally, leaving this page underneath to return to.
            await Application.Current.MainPage.Navigation.PushModalAsync(new RecuperarPage());
        }
    }
}
