// Stand-in of the TrackMyApp analytics service: each event the app sends is printed on one line,
// `track: CATEGORY / ACTION / LABEL`.
using System;

public static class TrackMyApp
{
    public static void SendUserAction(string category, string action, string label)
    {
        Console.WriteLine($"track: {category} / {action} / {label}");
    }
}
