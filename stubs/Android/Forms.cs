// Stand-in of Forms' Android platform start, Xamarin.Forms.Forms.Init: what it sets up, for this
// machine. An alert is printed as `alert: TITLE: MESSAGE [BUTTON]` and its accept button pressed.
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly object alerts = new object();

        public static void Init(Activity activity, Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();

            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, arguments) =>
            {
                System.Console.WriteLine($"alert: {arguments.Title}: {arguments.Message} [{arguments.Accept ?? arguments.Cancel}]");
                MainThread.Current.Post(_ => arguments.SetResult(arguments.Accept != null), null);
            });
        }
    }
}
