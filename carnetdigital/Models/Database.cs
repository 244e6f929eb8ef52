using carnetdigital.Views;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace carnetdigital.Models
{
    /// <summary>
    /// Only the constructor taking dbPath creates the file and tables; the parameterless
    /// constructor connects only if the file already exists.
    /// </summary>
    public class Database
    {
        private SQLiteConnection _database;

        public Database()
        {
            // get the path of the file
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3");

            // get the database connection if the file exists
            if (System.IO.File.Exists(path))
            {
                // Here _database stays null when the file is missing, so the list and save methods
                // need a file created beforehand. The argument true stores DateTime values as
                // ticks.
                _database = new SQLiteConnection(path, true);
            }
        }

        // create the file and tables
        public Database(string dbPath)
        {
            _database = new SQLiteConnection(dbPath, true);
            // CreateTable only adds missing tables or columns, so running it on an existing file
            // keeps its rows.
            _database.CreateTable<Aplicacion>();
            _database.CreateTable<PasePrincipal>();
        }

        // returns database connection if file exists
        public SQLiteConnection db()
        {
            // get the path of the file
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3");

            // get the database connection if the file exists
            if (File.Exists(path))
            {
                // This returns null after ClearDataBase deletes the file, even though _database
                // still holds a connection.
                return _database;
            }

            // if the file doesnt exist
            return null;
        }

        // applications
        public List<Aplicacion> GetAplicacionList() => _database.Table<Aplicacion>().ToList();
        public List<PasePrincipal> GetPasePrincipalList() => _database.Table<PasePrincipal>().ToList();
        public void SaveAplicacion(Aplicacion aplicacion) => _database.Insert(aplicacion);
        public void SavePasePrincipal(PasePrincipal pasePrincipal) => _database.Insert(pasePrincipal);
        public void UpdatePasePrincipal(PasePrincipal pasePrincipal) => _database.InsertOrReplace(pasePrincipal);
        /// <summary>
        /// Despite the name, no row is deleted; the record is replaced by its primary key. Both
        /// tasks run in parallel with no order between them, and WaitAll blocks the caller until
        /// both finish.
        /// </summary>
        public void DeleteAndCreatePasePrincipal(PasePrincipal pasePrincipal)
        {
            try
            {
                Task guardarPase = Task.Run(() => {
                    UpdatePasePrincipal(pasePrincipal);

                 });

                Task recargarInicio = Task.Run(() =>
                {
                    InicioPage.CargoPrincipal = false;

                });

                Task.WaitAll(guardarPase, recargarInicio);
            }
            catch (Exception ex)
            {
                Utilidades.SystemMessagge(2, ex.Message);
            }
        }
        public void ClearDataBase()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3");

            // the connection is closed first, so nothing is left bound to the deleted file
            _database?.Close();

            // remove the file if it exists
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
