/*
 * Pairs a user's data object with a token string, both plain settable properties.
 */
namespace carnetdigital.Models
{
    public class Data
    {
        public DatosDeUsuario DatosDeUsuario { get; set; }
        public string token { get; set; }
    }
}
