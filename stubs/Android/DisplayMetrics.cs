// Stand-in of Xamarin.Android's Android.Util.DisplayMetrics: the phone's screen, 1080 x 1920 px at
// density 3.
namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; } = 1080;
        public int HeightPixels { get; } = 1920;
        public float Density { get; } = 3f;
    }
}
