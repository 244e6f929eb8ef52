/*
 * SQLite row holding a Personaid string under an auto-increment key.
 */
using SQLite;

namespace carnetdigital.Models
{    
    public class Aplicacion
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Personaid { get; set; }        
    }
}
