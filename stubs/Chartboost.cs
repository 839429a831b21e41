// An ad-service stand-in for the Chartboost SDK, not a rebuild: once created it caches an
// interstitial for a location, and a show prints it and uses it up; with none cached nothing
// is shown.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public class CBMediation
    {
        public static readonly CBMediation AdMob = new CBMediation();
    }

    public static class Chartboost
    {
        static bool created;
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void CreateWithAppId(string appId, string appSignature) => created = true;

        public static void cacheInterstitial(CBLocation location)
        {
            if (created) cached.Add(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Debug.Log("ad: chartboost interstitial " + location);
        }

        public static void setMediation(CBMediation mediation, string version) { }
    }
}
