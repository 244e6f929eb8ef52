using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;

namespace carnetdigital.Droid
{
    /// <summary>
    /// NoHistory keeps the splash off the back stack, so pressing Back from the main screen leaves
    /// the app instead of returning here.
    /// </summary>
    [Activity(Label = "MiPase", MainLauncher = true, Icon = "@mipmap/ic_Mipase", Theme = "@style/MainTheme.Splash", NoHistory = true)]
    public class SplashActivity : Activity
    {
        int arranque;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SetContentView(2131427485); 
            // The wait runs off the UI thread so the splash layout can draw first; each resume
            // starts a timer, and only the latest one not followed by a pause starts MainActivity.
            int este = ++arranque;
            new System.Threading.Tasks.Task(() => { SimulateStartup(este); }).Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            arranque++;
        }

        async void SimulateStartup(int este)
        {
            await System.Threading.Tasks.Task.Delay(1700);
            if (este == arranque)
                StartActivity(new Intent(Application.Context, typeof(MainActivity)));
        }

    }
}
