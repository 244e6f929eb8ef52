using carnetdigital.Popup;
using carnetdigital.Views;
using System.Collections.Generic;
using Xamarin.Forms;

namespace carnetdigital.Models
{
    /// <summary>
    /// Desc: Esta clase es un temporal para poder compartir la información de algunas descripciones
    /// necesarias en todas las clases que lo necesiten.
    /// </summary>

    /**
    * Se crea esta clase para tener compartida esta información entre todas las clases
    */

    public static class InfoEditarPerfil
    {
        /// <summary>
        /// Clases de popup y paginas para hacer referencia entre ellos
        /// </summary>
        public static EditarCelularPage EditarCelularPage;
        /// <summary>
        /// These static references hold whichever page or popup was assigned last, until they are
        /// reassigned.
        /// </summary>
        public static PerfilPage PerfilPage;
        public static EditarFoto seleccionarFoto;
        public static PopupConfirmarFoto confirmarFoto;
        public static Paises paisespage;

        /// <summary>
        /// Varialbes estaticas
        /// </summary>
        public static string id { get; set; }
        public static string text { get; set; }
        public static string iniciales { get; set; }
        public static string rutaFoto { get; set; }
        public static ImageSource rutaFotoSeleccionada { get; set; }
        public static bool tienefoto { get; set; }
        public static bool rotarFoto { get; set; }
        public static string url { get; set; }
        /// <summary>
        /// Nothing here keeps this flag in step with listaRadioButton, so code that clears one must
        /// also handle the other.
        /// </summary>
        public static bool yaSeGeneraronRadioButtons = false;

        //Todo RadioButton
        public static List<RadioButton> listaRadioButton = new List<RadioButton>();
    }
}
