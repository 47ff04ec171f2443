// Stand-in for the Unity Analytics service (UnityEngine.Cloud.Analytics), which isn't rebuilt: the SDK's start and
// each custom event with its values are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics {

	public static class UnityAnalytics {

		public static void StartSDK(string appId) {
			Console.WriteLine("Analytics started: " + appId);
		}

		/// <summary>
		/// Only prints; Unity's service sends events.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("Analytics event " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
