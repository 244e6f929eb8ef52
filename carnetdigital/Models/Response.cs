/*
 * The shape of the sign-in reply: message, status flag and user data.
 */
namespace carnetdigital.Models
{
    public class Response
    {
        public string mensaje { get; set; }
        public bool estado { get; set; }
        public Data Data { get; set; }
    }
}
