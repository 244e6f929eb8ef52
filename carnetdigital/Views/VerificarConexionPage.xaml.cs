/*
 * A Xamarin.Forms page shown when the app has no internet or cannot reach the server. It exposes a
 * title and a message that raise change notifications, and it keeps an index that is later handed
 * to CarnetDigitalPage. The retry button checks connectivity and, if there is internet, shows a
 * loading popup, waits a second off the UI thread, replaces the app's main page and closes the
 * popup. Without internet it replaces the main page with a fresh copy of this page.
 */
using carnetdigital.Popup;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificarConexionPage : ContentPage
    {
        int _index;
        string titulo;
        public string textotitle
        {
            set
            {
                // The ordinal comparison skips the notification when the text has not changed.
                if (string.Equals(titulo, value, StringComparison.Ordinal))
                    return;
                titulo = value;
                OnPropertyChanged("textotitle");
            }
            get
            {
                return this.titulo;
            }
        }

        string textplus;
        public string texto
        {
            set
            {
                if (string.Equals(textplus, value, StringComparison.Ordinal))
                    return;
                textplus = value;
                OnPropertyChanged("texto");
            }
            get
            {
                return this.textplus;
            }
        }
        public VerificarConexionPage()
        {
            InitializeComponent();

        }
        public VerificarConexionPage(int index)
        {
            // The texts are assigned before InitializeComponent, so they already hold values when
            // the page's markup loads.
            texto = "Para continuar navegando correctamente por la aplicación, revisa tu conexión a internet";
            textotitle = "PARECE QUE NO ESTAS CONECTADO";
            InitializeComponent();
            _index = index;
        }
        /// <summary>
        /// Choosing this overload selects the server-error texts, whatever value is passed as the
        /// second argument.
        /// </summary>
        public VerificarConexionPage(int index, bool api)
        {
            texto= "No se a podido establecer una conexion correcta con el servidor. Vuelve a intentarlo mas tarde";
            textotitle = "ERROR DE SERVIDOR";
            InitializeComponent();
            _index = index;
        }

        private async void IntentarConectar_Clicked(object sender, EventArgs e)
        {
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        var loadingpop = new LoadingPopup();
                        await PopupNavigation.Instance.PushAsync(loadingpop);
                            await Task.Factory.StartNew(() =>
                            {
                                // The sleep blocks a worker thread rather than the UI, so the
                                // loading popup stays visible and responsive for about one second.
                                System.Threading.Thread.Sleep(1000);
                                // Replacing MainPage touches the UI, so it is marshalled back to
                                // the main thread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Xamarin.Forms.Application.Current.MainPage = new CarnetDigitalPage(_index);
                                });
                            });
                        await PopupNavigation.Instance.PopAsync();

                    }
                    else
                    {
                        // The retry uses the one-argument constructor, so it shows the
                        // no-connection texts even if this page first opened for a server error.
                        Application.Current.MainPage = new VerificarConexionPage(_index);
                    }
        }

       
    }
}
