// Stand-in for the Chartboost ad service (namespace ChartboostSDK): no ad network. A rewarded video
// prints its location and completes at once with no reward.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation
	{
		GameOver,
		GameScreen
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void showRewardedVideo (CBLocation location)
		{
			Debug.Log ("Chartboost: rewarded video at " + location);
			if (didCompleteRewardedVideo != null) {
				didCompleteRewardedVideo (location, 0);
			}
		}
	}
}
