/*
 * Stand-in for the Chartboost ad SDK's CBBinding: no network and no ads. It keeps only whether an
 * interstitial is up, and tells `called` of each call that changes something.
 */
using System;

namespace Chartboost {
	public class CBBinding {
		public static bool interstitialUp;

		public static Action<string> called = delegate {};

		public static void init() {
			called("init");
		}
		public static void cacheInterstitial(string location) {
			called("cacheInterstitial " + location);
		}
		public static void showInterstitial(string location) {
			if (!interstitialUp) {
				interstitialUp = true;
				called("showInterstitial " + location);
			}
		}
		public static void showMoreApps() {
			called("showMoreApps");
		}
		public static bool onBackPressed() {
			if (!interstitialUp) {
				return false;
			}
			interstitialUp = false;
			called("onBackPressed: interstitial closed");
			return true;
		}
	}
}
