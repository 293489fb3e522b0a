// Stand-in for the Appodeal ads SDK: initialize and disableNetwork print what they were asked. No ad ever
// shows and nothing is paid.
using System;

namespace AppodealAds.Unity.Api {
	public static class Appodeal {
		public const int INTERSTITIAL = 1, BANNER = 4, VIDEO = 2;
		public static void initialize(string appKey, int adTypes) { Console.WriteLine("Appodeal.initialize " + appKey + " " + adTypes); }
		public static void disableNetwork(string network, int adTypes) { Console.WriteLine("Appodeal.disableNetwork " + network + " " + adTypes); }
	}
}
