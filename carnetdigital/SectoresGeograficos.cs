/*
 * Item of InformacionPersonal.ObtenerSectoresGeograficos; Nombre_Sector keeps its underscore to
 * match the JSON key.
 */
namespace carnetdigital
{
    public class SectoresGeograficos
    {
        public string IdSector { get; set; }
        public string AbreviaturaSector { get; set; }
        public string Nombre_Sector { get; set; }


    }
}
