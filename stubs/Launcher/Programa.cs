// The device's part, as a short example: it makes this thread the UI thread, starts the Android
// head's MainLauncher activity as the launcher icon would, and runs the main loop. The host
// stand-in prints each activity, page and popup as it is shown.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Launcher
{
    public static class Programa
    {
        public static void Main()
        {
            Looper.PrepareMainLooper();
            IniciarAplicacion();
            Looper.Loop();
        }

        /// <summary>
        /// Starts the activity that the Android head marks as MainLauncher, once the app's data
        /// folder is there.
        /// </summary>
        public static void IniciarAplicacion()
        {
            // An installed app's data folder always exists on a phone.
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            var principal = typeof(carnetdigital.Droid.SplashActivity).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, principal));
        }
    }
}
