using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORDEREL
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// The screen size in density-independent units, set by the Android head after
        /// LoadApplication.
        /// </summary>
        public static int ScreenHeight;
        public static int ScreenWidth;

        /// <summary>
        /// A stored guid means the app was activated on this device, so it starts on MainPage;
        /// otherwise it starts on RegistrationPage. Both sit in a NavigationPage, whose bar the
        /// pages recolour.
        /// </summary>
        public App()
        {
            InitializeComponent();

            if (Properties.ContainsKey("guid"))
            {
                MainPage = new NavigationPage(new MainPage());
            }
            else
            {
                MainPage = new NavigationPage(new RegistrationPage());
            }
        }
    }
}
