/*
 * Hosts the shared Xamarin.Forms app on Android. It sets the tab and toolbar layouts, initialises
 * Forms, loads App, and then stores the screen size on App's static fields, measured in
 * density-independent units rather than pixels.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace LORDEREL.Droid
{
    [Activity(Label = "LORDEREL Belgrade 2018", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);


            global::Xamarin.Forms.Forms.Init(this, bundle); 
            LoadApplication(new App());
            // Dividing by density converts pixels to dp, so 1920 px at density 3.0 gives 640.
            App.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            App.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
        }
    }
}
