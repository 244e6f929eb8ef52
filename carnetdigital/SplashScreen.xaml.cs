/*
 * Shows a splash page, then picks the app's first real page from stored state. When the page
 * appears, a one-shot 1.3 s timer sets the splash image, and a second 0.01 s timer chooses the
 * page: LoginPage when App.db.db() is null, after assigning a new Database at aplicacion.db3 in
 * LocalApplicationData; CarnetDigitalPage when App.Database holds records; otherwise LoginPage.
 * The static helpers reassign App.db with the same path under their own conditions.
 */
using carnetdigital.Models;
using carnetdigital.Views;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SplashScreen : ContentPage
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Device.StartTimer(TimeSpan.FromSeconds(1.3), () =>
            {
                splashImage.Source = "Splash.jpg";

                // The page switch runs in its own callback, after the image source has been set.
                Device.StartTimer(TimeSpan.FromSeconds(0.01), () =>
                {
                    if (App.db.db() == null)
                    {
                        App.db = new Database(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3"));
                        // Set before the LoginPage constructor runs.
                        LoginPage.PrimeraCarga = false;
                        Application.Current.MainPage = new LoginPage(); 
                    }
                    else
                    {

                        // Only the first record's Personaid is used; an empty list falls through
                        // to LoginPage.
                        if (App.Database.GetAplicacionList().Count > 0)
                        {
                            Login.Personaid = App.Database.GetAplicacionList()[0].Personaid;
                            Application.Current.MainPage = new CarnetDigitalPage();
                        }
                        else
                        {
                            Application.Current.MainPage = new LoginPage();
                        }

                    }
                    return false; // True = Repeat again, False = Stop the timer
                });
                return false; // True = Repeat again, False = Stop the timer
            });
        }

        public static void ValidateStateBD()
        {

            // Reassigns App.db only when the file is absent; an existing file leaves it untouched.
            if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3")) == false)
            {
                App.db = new Database(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3"));
            }
          }

        public static void RefreshDataBase(string personaid)
        {
            // personaid is copied to Login.Personaid only in this branch; when App.db.db() is
            // non-null, the argument is ignored.
            if (App.db.db() == null)
            {
                App.db = new Database(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "aplicacion.db3"));
                Login.Personaid = personaid ;
            }
        }

    }
}
