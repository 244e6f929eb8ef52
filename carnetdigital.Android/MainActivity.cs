/*
 * Android activity that, when created, sets up Xamarin.Forms and then loads the shared App as its
 * content.
 */
using Android.App;
using Android.OS;

namespace carnetdigital.Droid
{
    /// <summary>
    /// Started by SplashActivity; hosts the Xamarin.Forms application.
    /// </summary>
    [Activity(Label = "MiPase", Icon = "@mipmap/ic_Mipase", Theme = "@style/MainTheme")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Forms must be initialised before App is built on the next line, because creating
            // Forms pages and controls needs it.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
