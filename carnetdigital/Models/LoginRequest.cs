/*
 * Holds sign-in credentials. Aplicacionid is not set here and stays null.
 */
namespace carnetdigital.Models
{
    public class LoginRequest
    {
        public string Usuario { get; set;}
        public string Password { get; set; }
        public short? Aplicacionid { get; set; }

        public LoginRequest(string usuario, string password)
        {
            Usuario = usuario;
            Password = password;
        }
    }
}
