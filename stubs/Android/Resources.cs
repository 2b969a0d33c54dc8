// Stand-in of Xamarin.Android's Android.Content.Res.Resources: the activity's resources, of which
// the app reads the display metrics.
using Android.Util;

namespace Android.Content.Res
{
    public class Resources
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
    }
}
