// Stand-in of Xamarin.Android's Android.Content.PM.ConfigChanges (the values Android gives them).
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
