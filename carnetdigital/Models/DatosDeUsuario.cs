/*
 * Holds ten string properties with no behaviour or validation; even Usuarioestado and Esempleado
 * are strings, so any caller checking them compares text, not bool or number.
 */
namespace carnetdigital.Models
{
    public class DatosDeUsuario
    {
        public string Usuarioid { get; set; }
        public string Personaid { get; set; }
        public string Usuarionombre { get; set; }
        public string Nombrecompleto { get; set; }
        public string Tipodocumentoabreviatura { get; set; }
        public string Personanumerodocumento { get; set; }
        public string Personafotoruta { get; set; }
        public string Usuarioestado { get; set; }
        public string Documento { get; set; }
        public string Esempleado { get; set; }

    }
}
