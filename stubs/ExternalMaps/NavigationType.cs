// Stand-in of Xam.Plugin.ExternalMaps (not served here): how the maps app is asked to navigate.
namespace Plugin.ExternalMaps.Abstractions
{
    public enum NavigationType
    {
        Default
    }
}
