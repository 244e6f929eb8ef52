/*
 * Carries one string property, Correo, with no validation.
 */
namespace carnetdigital.Models
{
    public class EditarCorreo
    {
        public string Correo { get; set; }
    }
}
