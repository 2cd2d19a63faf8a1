/*
 * Stand-in for the ad network's SDK that AdService uses: an interstitial that loads at once and,
 * when shown, prints that it was shown and closes, calling back.
 */
using System;

namespace AdNetwork
{
    public class Interstitial
    {
        public bool IsLoaded { get; private set; }

        public void Load() { IsLoaded = true; }

        public void Show(Action onClosed)
        {
            Console.WriteLine("ad: interstitial shown and closed");
            IsLoaded = false;
            onClosed();
        }
    }
}
