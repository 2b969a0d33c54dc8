// Stand-in of the phone's screen, a text screen with no renderer: it shows the top page (modal
// first, else the NavigationPage's current page), prints its visible views in order and finds the
// view a typed command means. A page that comes on screen is laid out at 360 x 640,
// platform-enabled and sent Appearing; one that leaves is sent Disappearing.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Screen
    {
        static Application application;
        static Page shown;

        public static Page TopPage
        {
            get
            {
                var modal = application.MainPage.Navigation.ModalStack.LastOrDefault();
                return modal ?? (application.MainPage as NavigationPage)?.CurrentPage ?? application.MainPage;
            }
        }

        public static void Show(Application app)
        {
            application = app;
            shown = null;
        }

        /// <summary>
        /// Brings the top page on screen until it stays the same.
        /// </summary>
        public static void Settle()
        {
            while (TopPage != shown)
            {
                MainThread.Current.Run(() =>
                {
                    var top = TopPage;
                    shown?.SendDisappearing();
                    shown = top;
                    top.IsPlatformEnabled = true;
                    top.Layout(new Rectangle(0, 0, 360, 640));
                    top.SendAppearing();
                });
            }
        }

        /// <summary>
        /// The visible views of an element, depth first, in order.
        /// </summary>
        public static IEnumerable<Element> Visible(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                yield return child;
                foreach (var descendant in Visible(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// The nearest view, from the element up, that has a tap recognizer.
        /// </summary>
        public static View Tappable(Element element)
        {
            for (; element != null && !(element is Page); element = element.Parent)
                if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    return view;
            return null;
        }

        public static void Print()
        {
            var page = TopPage;
            var navigation = application.MainPage as NavigationPage;
            var bar = navigation?.CurrentPage == page && NavigationPage.GetHasNavigationBar(page) && !application.MainPage.Navigation.ModalStack.Any()
                ? $" (bar {navigation.BarBackgroundColor.ToHex()})" : "";
            Console.WriteLine($"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)}{bar} ==");
            foreach (var element in Visible(page))
            {
                switch (element)
                {
                    case Label label:
                        var tappable = Tappable(label);
                        var tap = tappable == null ? "" : tappable.BackgroundColor.IsDefault ? " [tap]" : $" [tap {tappable.BackgroundColor.ToHex()}]";
                        Console.WriteLine($"label: {label.Text?.Replace("\n", " / ")}{tap}");
                        break;
                    case Button button:
                        Console.WriteLine($"button: {button.Text}");
                        break;
                    case Entry entry:
                        Console.WriteLine($"entry: {entry.Placeholder} = {entry.Text}");
                        break;
                    case Picker picker:
                        Console.WriteLine($"picker: {picker.Title} = {picker.SelectedItem}");
                        break;
                    case Switch toggle:
                        Console.WriteLine($"switch: {(toggle.IsToggled ? "on" : "off")}");
                        break;
                    case DatePicker datePicker:
                        Console.WriteLine($"date: {datePicker.Date:yyyy-MM-dd}");
                        break;
                    case TimePicker timePicker:
                        Console.WriteLine($"time: {timePicker.Time:hh\\:mm}");
                        break;
                }
            }
        }
    }
}
