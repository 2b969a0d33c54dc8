// Stand-in of Xamarin.Android's Android.OS.Bundle: the saved state an activity is created with.
// The launcher starts the activity fresh, so it hands in none.
namespace Android.OS
{
    public class Bundle
    {
    }
}
