/*
 * Bundles the text, layout and colour values for one carousel entry, each held as a string, with
 * the Xamarin.Forms View for that entry.
 */
namespace carnetdigital.Models
{
    public class InfoCarouselCarnets
    {
        public string numeroIdentificacion { get; set; }
        public string tipoIdentificacion { get; set; }
        public string Nombre { get; set; }
        public string Iniciales { get; set; }
        public string Correo { get; set; }
        public string ProfesionPrograma { get; set; }
        public string FacultadDepartamento { get; set; }
        public string EstadoEstudiante { get; set; }
        public string FotoUrl { get; set; }
        public string ProfesionalEn { get; set; }
        public string fuenteTamano { get; set; }
        public string fuenteRol { get; set; }
        public string rol { get; set; }
        /// <summary>
        /// The translation offsets are strings, so a consumer must convert them to numbers before
        /// applying them to a view.
        /// </summary>
        public string translationX { get; set; }
        public string translationY { get; set; }
        public string imagenLogo { get; set; }
        public string colorRol { get; set; }
        /// <summary>
        /// The visibility flags are text too, not bool, so any check on them is a string
        /// comparison.
        /// </summary>
        public string visibleTexto { get; set; }
        public string visibleImagen { get; set; }
        public string colorSuperior { get; set; }
        public string colorImagen { get; set; }
        public string colorInferior { get; set; }
        public string colorLateral { get; set; }
        public string colorProfesion { get; set; }
        public string colorFacultad { get; set; }
        public string colorEstado { get; set; }
        public string colorTexto { get; set; }
        public string colorNombre { get; set; }
        public string colorNumeroIdentificacion { get; set; }
        public string Visible { get; set; }

        /// <summary>
        /// The only member that is not a string; it holds a view object itself, which ties this
        /// model to Xamarin.Forms.
        /// </summary>
        public Xamarin.Forms.View CarouselItem { get; set; }
    }
}
