// Stand-in for the Chartboost ad service: it logs the interstitials it is asked to show.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;

        CBLocation(string name) { this.name = name; }

        public static CBLocation locationFromName(string name) { return new CBLocation(name); }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost.showInterstitial " + location); }
    }
}
