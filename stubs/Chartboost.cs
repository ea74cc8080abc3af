// Stand-in for the Chartboost ad SDK (namespace ChartboostSDK: CBExternal, CBLocation): shows nothing and records the interstitials it is asked for. Its enums are in src/ChartboostSDK/CBEnums.cs.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;

        private CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public class CBExternal
    {
        /// <summary>The location of each interstitial asked for, in order (for tests to read).</summary>
        public static readonly List<string> Interstitials = new List<string>();

        public static void Reset() { Interstitials.Clear(); }

        public static void showInterstitial(CBLocation location)
        {
            Interstitials.Add(location == null ? null : location.ToString());
        }
    }
}
