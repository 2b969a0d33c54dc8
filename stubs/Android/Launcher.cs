// Stand-in of the Android device's launcher: it starts the activity marked MainLauncher as Android
// does (OnCreate), then reads typed commands, one a line, and prints the screen after each:
// tap TEXT, type PLACEHOLDER = TEXT, pick TITLE = ITEM, toggle LABEL, date YYYY-MM-DD, time HH:MM,
// back, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Android
{
    public static class Launcher
    {
        public static void Main(string[] args)
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null && Run(line))
            {
            }
        }

        public static void Start()
        {
            var type = typeof(Launcher).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(type);
            var onCreate = typeof(Activity).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic);
            // Only OnCreate is called. Android follows it with OnStart and OnResume, which this
            // stub never calls.
            MainThread.Current.Run(() => onCreate.Invoke(activity, new object[] { null }));
            Screen.Settle();
            Screen.Print();
        }

        /// <summary>
        /// Runs one typed command until the app's handlers are done; false once the app quit.
        /// </summary>
        public static bool Run(string command)
        {
            var parts = command.Trim().Split(' ', 2);
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            var views = Screen.Visible(Screen.TopPage).ToList();
            Action action;
            switch (parts[0])
            {
                case "":
                    return true;
                case "tap":
                    action = Tap(views, argument);
                    break;
                case "type":
                    var entry = views.OfType<Entry>().FirstOrDefault(e => e.Placeholder == Before(argument));
                    action = entry == null ? null : () => entry.Text = After(argument);
                    break;
                case "pick":
                    var picker = views.OfType<Picker>().FirstOrDefault(p => p.Title == Before(argument));
                    var index = picker?.Items.IndexOf(After(argument)) ?? -1;
                    action = index < 0 ? null : () => picker.SelectedIndex = index;
                    break;
                case "toggle":
                    var label = views.OfType<Label>().FirstOrDefault(l => l.Text == argument);
                    var toggle = (label?.Parent as Layout<View>)?.Children.OfType<Switch>().FirstOrDefault();
                    action = toggle == null ? null : () => toggle.IsToggled = !toggle.IsToggled;
                    break;
                case "date":
                    var datePicker = views.OfType<DatePicker>().FirstOrDefault();
                    action = datePicker == null || !DateTime.TryParseExact(argument, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                        ? null : () => datePicker.Date = date;
                    break;
                case "time":
                    var timePicker = views.OfType<TimePicker>().FirstOrDefault();
                    action = timePicker == null || !TimeSpan.TryParseExact(argument, "hh\\:mm", CultureInfo.InvariantCulture, out var time)
                        ? null : () => timePicker.Time = time;
                    break;
                case "back":
                    var navigation = Application.Current.MainPage.Navigation;
                    action = navigation.ModalStack.Any() ? () => navigation.PopModalAsync()
                        : navigation.NavigationStack.Count > 1 ? () => navigation.PopAsync() : (Action)null;
                    break;
                case "quit":
                    Task sleep = null;
                    MainThread.Current.Run(() => sleep = Application.Current.SendSleepAsync(), () => sleep.IsCompleted);
                    return false;
                default:
                    Console.WriteLine("unknown command: " + parts[0]);
                    return true;
            }
            if (action == null)
            {
                Console.WriteLine($"nothing to {parts[0]}: {argument}");
                return true;
            }
            MainThread.Current.Run(action);
            Screen.Settle();
            Screen.Print();
            return true;
        }

        /// <summary>
        /// The visible Button with that text, else the Label with that text or first line, whose
        /// nearest view with a tap recognizer gets the tap.
        /// </summary>
        static Action Tap(System.Collections.Generic.List<Element> views, string text)
        {
            var button = views.OfType<Button>().FirstOrDefault(b => b.Text == text);
            if (button != null)
                return () => ((IButtonController)button).SendClicked();
            var label = views.OfType<Label>().FirstOrDefault(l => l.Text == text || l.Text?.Split('\n')[0] == text);
            var tappable = label == null ? null : Screen.Tappable(label);
            if (tappable == null)
                return null;
            return () =>
            {
                foreach (var recognizer in tappable.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    recognizer.SendTapped(tappable);
            };
        }

        static string Before(string argument) => argument.Split('=', 2)[0].Trim();

        static string After(string argument) => argument.Contains('=') ? argument.Split('=', 2)[1].Trim() : "";
    }
}
