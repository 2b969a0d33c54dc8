/*
 * Page whose constructor builds its XAML layout, then recolors the app's navigation bar with the
 * AboutHostColor resource and white text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutSerbia : ContentPage
    {
        /// <summary>
        /// The colors are set on the app's main navigation bar, not on this page alone.
        /// </summary>
        public AboutSerbia()
        {
            InitializeComponent();

            (Application.Current.MainPage as NavigationPage).BarBackgroundColor = 
                (Color)Application.Current.Resources["AboutHostColor"];
            (Application.Current.MainPage as NavigationPage).BarTextColor = Color.White;
        }
    }
}
