/*
 * Chooses the start page and owns the local database shared through App.db. On Android, if db.db()
 * returns null, a Database is created on aplicacion.db3 under LocalApplicationData and login is
 * shown. Otherwise the first stored row's Personaid goes into Login.Personaid and
 * CarnetDigitalPage opens, or login if no row exists. iOS starts on SplashScreen and skips these
 * checks.
 */
using System;
using System.IO;
using carnetdigital.Models;
using carnetdigital.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital
{
    public partial class App : Application
    {
        /// <summary>
        /// Starts as the parameterless Database; the constructor and both static helpers may
        /// replace it with one bound to the file path.
        /// </summary>
        public static Database db = new Database();
        /// <summary>
        /// Reads the field on each access, so it returns whichever instance was assigned last.
        /// </summary>
        public static Database Database { get => db; }
        public App()
        {
            InitializeComponent();

            var platform = DeviceInfo.Platform;
            if (platform == DevicePlatform.Android)
            {
                if (db.db() == null)
                {
                    db = new Database(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3"));
                    LoginPage.PrimeraCarga = false;
                    MainPage = new LoginPage();
                }
                else
                {
                    // Only element 0 is used, so with several rows the first one decides the
                    // signed-in person.
                    if (Database.GetAplicacionList().Count > 0)
                    {
                        Login.Personaid = Database.GetAplicacionList()[0].Personaid;
                        MainPage = new CarnetDigitalPage();
                    }
                    else
                        MainPage = new LoginPage();
                }
            }
            else if (platform == DevicePlatform.iOS)
            {
                MainPage = new SplashScreen();
            }
        }

        /// <summary>
        /// Re-creates the database only when the file is missing on disk; an existing file leaves
        /// db untouched.
        /// </summary>
        public static void ValidateStateBD()
        {
            if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3")))
            {
                db = new Database(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3"));
            }
        }

        /// <summary>
        /// When db.db() is not null nothing happens and personaid is ignored; Login.Personaid is
        /// set only together with a new Database.
        /// </summary>
        public static void RefreshDataBase(string personaid)
        {
            if (db.db() == null)
            {
                db = new Database(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3"));
                Models.Login.Personaid = personaid;
            }
        }

        protected override void OnStart()
        {
            
        }

        protected override void OnSleep()
        {
            
        }

        protected override void OnResume()
        {
            
        }
    }
}
