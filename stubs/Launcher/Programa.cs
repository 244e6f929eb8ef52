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
        /// Starts the activity that the Android head marks as MainLauncher.
        /// </summary>
        public static void IniciarAplicacion()
        {
            var principal = typeof(carnetdigital.Droid.SplashActivity).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, principal));
        }
    }
}
