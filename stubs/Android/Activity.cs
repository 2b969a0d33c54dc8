// Stand-in of Xamarin.Android's Android.App.Activity: its resources and OnCreate, which the
// launcher calls as Android does.
using Android.OS;

namespace Android.App
{
    public class Activity
    {
        public Content.Res.Resources Resources { get; } = new Content.Res.Resources();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }
    }
}
