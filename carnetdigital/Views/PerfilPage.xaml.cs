/*
 * Shows the signed-in person's profile from the cached JSON record in Models.Persona.InfoPersona.
 * The constructor reads the record's "Data" object and shows either the photo or the person's
 * initials in the avatar frame. It fills the field placeholders with title-cased names and contact
 * data, and stores itself and the photo state in InfoEditarPerfil. Any failure during setup,
 * including a missing record, is swallowed, so the page still opens with empty fields. Tap
 * handlers open the edit popups, and the actualizar methods let other code refresh a shown value.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using carnetdigital.Models;
using carnetdigital.Controls;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using carnetdigital.Popup;
using System.Net;
using Newtonsoft.Json.Linq;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PerfilPage : ContentPage
    {
        /// <summary>
        /// Backing list for ListaDeObjetos, which the page's XAML can bind to because the page is
        /// its own BindingContext.
        /// </summary>
        List<String> fg;
        public List<String> ListaDeObjetos
        {
            get { return fg; }
            set
            {
                // The change notice is raised only when the new value differs from the current one
                // under Equals, which for lists means a different instance.
                if (Equals(fg, value))
                {
                    return;
                }
                fg = value;
                OnPropertyChanged("ListaDeObjetos");
            }
        }
        public PerfilPage()
        {
            try
            {
                InitializeComponent();
                // The page is registered before the record is read, so InfoEditarPerfil holds it
                // even if setup later fails.
                InfoEditarPerfil.PerfilPage = this;
                BindingContext = this;
                var info = Models.Persona.InfoPersona;
                if (info == null)
                {
                    // Throwing lands in the empty catch below, so a missing record leaves every
                    // placeholder and the avatar at their XAML defaults.
                    throw new Exception("API");
                } 
                // Takes the first letter of the first name and the first surname; an empty name
                // gives a blank in its place.
                String inicial =
                info["Data"]["PersonaPrimerNombre"].ToString().PadRight(1).Substring(0, 1)+
                info["Data"]["PersonaPrimerApellido"].ToString().PadRight(1).Substring(0, 1);

                String rutaimagen=(string)info["Data"]["rutafoto"] ?? "";

                // An extension of three or four characters after the last dot (".jpg", ".jpeg")
                // counts as a photo; a null path counts as no photo.
                int lastindex = rutaimagen.LastIndexOf(".");
                // For example, "fotos/a.jpg" has length 11 and its last dot at index 7, so 11 - 7
                // = 4 and the photo is shown. A path with no dot gives -1 and falls through to the
                // initials.
                if (lastindex >= 0 && (rutaimagen.Length - lastindex) == 4 || lastindex >= 0 && (rutaimagen.Length - lastindex) == 5)
                {
                    frameImagen.BackgroundColor = Color.FromHex("#FFFFFF");
                    imagenPerfil.IsVisible = true;
                    imagenPerfil.Source = (String)info["Data"]["rutafoto"];
                    InfoEditarPerfil.rutaFoto = (String)info["Data"]["rutafoto"];
                    labelPerfil.IsVisible = false;
                    labelPerfil.Text = "";
                    InfoEditarPerfil.tienefoto = true;
                }
                else {
                    // Without a photo, the frame takes the color held in
                    // CarouselCarnets.colorFrame, and the initials are kept in InfoEditarPerfil
                    // for other views.
                    frameImagen.BackgroundColor = Color.FromHex(CarouselCarnets.colorFrame);
                    imagenPerfil.IsVisible = false;
                    labelPerfil.IsVisible = true;
                    labelPerfil.Text = inicial;
                    carnetdigital.Models.InfoEditarPerfil.iniciales = inicial;
                    carnetdigital.Models.InfoEditarPerfil.tienefoto = false;
                }
                
                   
                
                // ToProper returns "" for a null part, so a missing second name leaves two spaces
                // in a row in the full name.
                nombre.Placeholder = ToProper((string)info["Data"]["PersonaPrimerNombre"]) + " " + ToProper((string)info["Data"]["PersonaSegundoNombre"]) + " " + ToProper((string)info["Data"]["PersonaPrimerApellido"]) + " " + ToProper((string)info["Data"]["PersonaSegundoApellido"]);
                tipodocumento.Placeholder = ToProper((string)info["Data"]["TipoDocumentoDescripcion"]);
                numerodocumento.Placeholder = ToProper((string)info["Data"]["PersonaNumeroDocumento"]);
                this.correo.Placeholder = (string)info["Data"]["CorreoPersonal"];
                this.celular.Placeholder = (string)info["Data"]["NumeroPersonal"];
                this.direccion.Placeholder = (string)info["Data"]["DireccionPersonal"];
                this.barrio.Placeholder = (string)info["Data"]["CiudadDireccion"];
            }
            catch
            {
            }
        }

        protected override void OnAppearing()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                // Without internet access, the whole main page is replaced each time this page
                // appears, not just this page.
                Application.Current.MainPage = new VerificarConexionPage(3);
            }

        }
        /// <summary>
        /// These three setters change only the placeholder text, not the stored record.
        /// </summary>
        public void actualizarCorreo(String email)
        {
            correo.Placeholder = email;
        }

        public void actualizarCelular(String phone)
        {
            celular.Placeholder = phone;
        }
        public void actualizarDireccion(String dir)
        {
            direccion.Placeholder = dir;
        }
        /// <summary>
        /// Shrinks the avatar frame to 80% and back, 50 ms each way, then restores its opacity
        /// after a further 50 ms.
        /// </summary>
        async void Shake(System.Object sender, System.EventArgs e)
        {
            uint timeout = 50;
            await frameImagen.ScaleTo(0.8, timeout);
            frameImagen.Opacity = 1.5;
            await frameImagen.ScaleTo(1, timeout);
            await Task.Delay(50);
            frameImagen.Opacity = 1;
        }

        /// <summary>
        /// Title-cases each space-separated word. For example, "MARIA  jose" splits into "MARIA",
        /// "" and "jose" and gives "Maria Jose". The empty part adds no characters and no space of
        /// its own, so runs of spaces collapse to one.
        /// </summary>
        public static string ToProper(string str)
        {
            var returnString = "";
            if (str == null)
                return returnString;
            var strSplit = str.Split(' ');
            for (int m = 0; m <= strSplit.Length - 1; m++)
            {
                var myString = strSplit[m];
                for (int i = 0; i <= myString.Length - 1; i++)
                {
                    if (i == 0)
                        returnString = returnString + Char.ToUpper(myString[i]);
                    else
                        returnString = returnString + Char.ToLower(myString[i]);
                    // A space follows the last letter of every word except the final part.
                    if (m != strSplit.Length - 1 & i == myString.Length - 1)
                    {
                        returnString = returnString + " ";
                    }
                }
            }
            return returnString;
        }

        public async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Each handler pushes a new popup instance onto the popup stack on every tap.
            await PopupNavigation.Instance.PushAsync(new carnetdigital.Popup.PopupBoxview());
        }

        public async void OnEditCorreoTapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new carnetdigital.Popup.EditarCorreoPage());
        }

        public async void OnEditCelularTapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new carnetdigital.Popup.EditarCelularPage());
        }

        public async void OnEditDireccionTapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new carnetdigital.Popup.EditarDireccionPage());
        }
    }
}
