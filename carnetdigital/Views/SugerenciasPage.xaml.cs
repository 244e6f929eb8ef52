
/*
 * Lets the user submit a suggestion: the constructor fills a picker with suggestion categories,
 * and the send handler checks that a category is chosen and the text is not blank. It then stores
 * the category id and text in static properties, clears the form and pushes a confirmation popup.
 * The picker and category list are static fields shared by the constructor and llenarddl, and the
 * picker index maps by position into the category list. Other handlers recolour frame borders on
 * focus and resize the text frame, and OnAppearing leaves the page when there is no internet
 * access.
 */
using Rg.Plugins.Popup.Extensions;

using carnetdigital.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SugerenciasPage : ContentPage
    {
        /// <summary>
        /// Kept in the order it was loaded, so a picker SelectedIndex can be used directly as an
        /// index into this list.
        /// </summary>
        private static List<TipoSugerencia> ListTipoSugerencia;
        /// <summary>
        /// Static so the static llenarddl can reach it; it stays null until the constructor assigns
        /// it.
        /// </summary>
        public static BorderlessPicker MyPicker;

        public SugerenciasPage()
        {

            // A failure while building the page or loading categories leaves an empty picker and
            // tells the user.
            try
            {
                InitializeComponent();
                // Must run before llenarddl, which writes this picker's ItemsSource.
                MyPicker = (BorderlessPicker)this.FindByName("sugerenciaTipo");

                llenarddl();

            }
            catch (Exception)
            {
                Utilidades.SystemMessagge(2, "🤔 Ups... Ha ocurrido un error, intenta mas tarde.");

            }
        }

        /// <summary>
        /// Copies each category's description in list order, so picker item i always describes
        /// ListTipoSugerencia[i]. Requires MyPicker to be assigned first.
        /// </summary>
        public static void llenarddl()
        {

            ListTipoSugerencia = Sugerencia.ObtenerTiposSugerencias();
            List<string> sugerencias = new List<string>();

            foreach (var Tipo in ListTipoSugerencia)
            {
                sugerencias.Add(Tipo.TipoSugerenciaDescripcion);
            }

            MyPicker.ItemsSource = sugerencias;

        }


        /// <summary>
        /// Filled by EnviarSugerencia_Clicked just before the confirmation popup is pushed.
        /// </summary>
        public static int TipoSugerenciaId { get; set; }
        public static string SugerenciaTexto { get; set; }


        private void sugerenciaTipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var index = (string)((Picker)sender).SelectedItem;

        }

        void FocusEventUsername(object sender, FocusEventArgs e)
        {

            // Highlights the text-area frame while it has focus; the unfocus handler restores the
            // grey border.
            frameTextarea.BorderColor = Color.FromHex("#EDB804");
        }

        void UnfocusEventUsername(object sender, FocusEventArgs e)
        {
            frameTextarea.BorderColor = Color.FromHex("#DBDBDB");
        }


        void FocusEventpicker(object sender, FocusEventArgs e)
        {

            frameUsername.BorderColor = Color.FromHex("#EDB804");
        }

        void UnfocusEventpicker(object sender, FocusEventArgs e)
        {
            frameUsername.BorderColor = Color.FromHex("#DBDBDB");
        }

        private void OnEditorSizeChanged(object sender, EventArgs e)
        {
            var editor = (Editor)sender;
            var layout = (StackLayout)editor.Parent;

            // Makes the frame follow the editor's height so it grows with the text.
            frameTextarea.HeightRequest = editor.Height;
        }
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            // Toggles the frame between 90 and 150: at exactly 90 it expands to 150; at any other
            // height, such as 150 or an editor-grown 200, it shrinks back to 90 over 150 ms.
            double height = 90;

            if (this.frameTextarea.HeightRequest == height)
            {
                new Animation((v) => this.frameTextarea.HeightRequest = v, height, 150).Commit(this.frameTextarea, "Height", 16, 150, Easing.SinOut);
            }
            else
            {
                new Animation((v) => this.frameTextarea.HeightRequest = v, this.frameTextarea.HeightRequest, height).Commit(this.frameTextarea, "Height", 16, 150, Easing.SinOut);
            }
        }

        protected override void OnAppearing()
        {
            NetworkAccess networkAccess = Connectivity.NetworkAccess;
            // Any state other than full internet access, including constrained access, replaces
            // the whole main page.
            if (networkAccess != NetworkAccess.Internet)
            {
                Application.Current.MainPage = new VerificarConexionPage(2);
            }

        }

        public async void EnviarSugerencia_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The null check must come before Trim; an empty string passes here and is
                // rejected by the length check below.
                if (sugerenciaTipo.SelectedIndex != -1 && txtentry.Text != null)
                {
                    if (txtentry.Text.Trim().Length > 0)
                    {
                        string tipoSugerencia = ListTipoSugerencia.ElementAt(sugerenciaTipo.SelectedIndex).TipoSugerenciaId;
                        // Category ids are strings, so a non-numeric id makes int.Parse throw and
                        // the user sees the generic error message.
                        TipoSugerenciaId = int.Parse(tipoSugerencia);
                        SugerenciaTexto = txtentry.Text;

                        // Resets the form only after both values have been captured.
                        sugerenciaTipo.SelectedIndex = -1;
                        txtentry.Text = "";
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Popup.ConfirmacionSugerencia());
                    }

                    else
                    {
                        Utilidades.SystemMessagge(3, "☝ La sugerencia no puede ser solo espacios.");
                    }

                }
                else
                {
                    //Falta tipo de sugerencia, o mensaje en la caja para poder enviar el mnsaje... valida
                    if (sugerenciaTipo.SelectedIndex == -1)
                    {
                        // A missing category is reported first, even when the text is also empty.
                        Utilidades.SystemMessagge(2, "Espera un momento, falta algo", "Para poder enviar el mensaje, selecciona el tipo de sugerengia.");
                    }

                    else
                    {
                        Utilidades.SystemMessagge(2, "Tómate tu tiempo", "Para poder enviar el mensaje escribe tu sugerencia");
                    }

                }
            }
            catch (Exception)
            {
                Utilidades.SystemMessagge(2, "🤔 Ups... Ha ocurrido un error, intenta mas tarde.");
            }


        }

        public static void MensajeModal()
        {
            // Static, so it can show the success notice without a page instance.
            Utilidades.SystemMessagge(1, "Mensaje enviado exitosamente", "Gracias por brindarnos tu opinión.\n¡Ahora todo será mejor!");
        }
    }
}
