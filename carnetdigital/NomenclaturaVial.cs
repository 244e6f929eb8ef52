/*
 * Item of the list from InformacionPersonal.ObtenerNomenclaturaVial: id, abbreviation and
 * description, all strings.
 */
namespace carnetdigital
{
    public class NomenclaturaVial
    {
        public string IdNomenclatura { get; set; }
        public string AbreviaturaNomenclatura { get; set; }
        public string DescripcionNomenclatura { get; set; }
    }
}
