// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which isn't rebuilt: supported, ready once
// initialized, and Show prints that an ad was shown.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) {
			isInitialized = true;
		}

		public static bool isReady() {
			return isInitialized;
		}

		public static void Show() {
			Console.WriteLine("Ad shown");
		}
	}
}
