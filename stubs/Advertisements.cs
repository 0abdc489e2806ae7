// Stand-in for the Unity Ads service (namespace UnityEngine.Advertisements): no ad network. Once
// initialized an ad is ready, and Show prints the placement and reports the result at once:
// Finished, unless the host has set another result or no ad ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Host side: false leaves no ad ready.
		/// </summary>
		public static bool adsReady = true;

		/// <summary>
		/// Host side: the result that Show reports.
		/// </summary>
		public static ShowResult result = ShowResult.Finished;

		public static bool isInitialized { get; private set; }

		public static void Initialize (string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady (string placementId)
		{
			return isInitialized && adsReady;
		}

		public static void Show (string placementId, ShowOptions options)
		{
			Debug.Log ("Unity Ads: showing " + placementId);
			options.resultCallback (result);
		}
	}
}
