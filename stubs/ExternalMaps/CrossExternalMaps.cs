// Stand-in of Xam.Plugin.ExternalMaps (not served here): NavigateTo opens the maps app at a point
// through its geo: URI, with the point's name as the label.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Plugin.ExternalMaps.Abstractions;
using Xamarin.Forms;

namespace Plugin.ExternalMaps
{
    public class CrossExternalMaps
    {
        public static CrossExternalMaps Current { get; } = new CrossExternalMaps();

        public Task<bool> NavigateTo(string name, double latitude, double longitude, NavigationType navigationType = NavigationType.Default)
        {
            var point = string.Format(CultureInfo.InvariantCulture, "{0},{1}", latitude, longitude);
            Device.OpenUri(new Uri($"geo:{point}?q={point}({Uri.EscapeDataString(name)})"));
            return Task.FromResult(true);
        }
    }
}
