/*
 * City row from the Data array of InformacionPersonal.ObtenerCiudadesDepartamentos; every field,
 * ids and codes included, is a string.
 */
namespace carnetdigital
{
    public class Ciudad
    {
        public string Ciudadid { get; set; }
        public string Departamentoid { get; set; }
        public string Ciudadcodigo { get; set; }
        public string Ciudadnombre { get; set; }
        public string Departamentonombre { get; set; }
        public string Paisnombre { get; set; }
        public string Ciudadindicativo { get; set; }
        public string Ciudadnombrelargo { get; set; }
    }
}
