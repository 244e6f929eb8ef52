/*
 * Department row from the Data array of InformacionPersonal.ObtenerDepartamentos; PaisId holds its
 * country id.
 */
namespace carnetdigital
{
    public class Departamento
    {
        public string Departamentoid { get; set; }
        public string PaisId { get; set; }

        public string Departamentonombre { get; set; }

        public string Departamentocodigo { get; set; }
    }
}
