// Stand-in of Forms' Android ticker: while an animation runs, it signals every 16 ms on the main
// thread, so animations such as ScaleTo advance and finish.
using System;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    class AndroidTicker : Ticker
    {
        int generation;

        protected override void EnableTimer()
        {
            int current = ++generation;
            MainThread.Current.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (current != generation)
                    return false;
                SendSignals();
                return current == generation;
            });
        }

        protected override void DisableTimer()
        {
            generation++;
        }
    }
}
