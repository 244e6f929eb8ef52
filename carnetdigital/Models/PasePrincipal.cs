/*
 * A SQLite row that stores a position and the carnets as JSON text.
 */
using SQLite;

namespace carnetdigital.Models
{
    public class PasePrincipal
    {
        /// <summary>
        /// SQLite assigns the key on insert.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }
        public string Posicion { get; set; }
        public string jsonCarnets { get; set; }

    }
}
