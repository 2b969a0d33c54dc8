// Stand-in of Forms' Android activity: it takes the app's layouts and shows the Forms app on the
// text screen (Screen).
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            Screen.Show(application);
        }
    }
}
