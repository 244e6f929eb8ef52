/*
 * Wraps one user name string, Usuario, which the constructor stores without checking it.
 */
using Newtonsoft.Json;

namespace carnetdigital.Models
{
    public class ContactoRequest
    {
        public string Usuario { get; set; }

        public ContactoRequest(string usuario)
        {
            Usuario = usuario;
        }
    }
}
