/*
 * Suggestion type; its id is a string here, though CrearSugerencia takes an int.
 */
namespace carnetdigital
{
    public class TipoSugerencia
    {
        public string TipoSugerenciaId { get; set; }
        public string TipoSugerenciaDescripcion { get; set; }
    }
}
