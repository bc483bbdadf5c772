// Stand-in for the Chartboost SDK: rewarded videos that cache at once (or never, under ADS_NO_FILL) and are watched to the end in one second.
// The enums CBLevelType and CBStatusBarBehavior of this namespace are in src/ChartboostSDK/Chartboost.cs.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation GameScreen = new CBLocation("Game Screen");

		string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public enum CBImpressionError {
		Internal,
		InternetUnavailable,
		NoAdFound,
		SessionNotStarted
	}

#pragma warning disable 67 // events src subscribes that this stand-in never raises
	public static class Chartboost {
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> willDisplayVideo;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation> didCloseMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;
		public static event Action<CBLocation, CBImpressionError> didFailToRecordClick;
		public static event Action didPauseClickForConfirmation;
#pragma warning restore 67

		static bool cached;
		static bool visible;

		public static void cacheRewardedVideo(CBLocation location) {
			if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ADS_NO_FILL"))) {
				Console.WriteLine("[chartboost] cache rewarded video at " + location + ": no fill");
				failToLoad(location);
				return;
			}
			cached = true;
			Console.WriteLine("[chartboost] cache rewarded video at " + location + ": cached");
			if (didCacheRewardedVideo != null) {
				didCacheRewardedVideo(location);
			}
		}

		public static void showRewardedVideo(CBLocation location) {
			if (!cached) {
				Console.WriteLine("[chartboost] show rewarded video at " + location + ": none cached");
				failToLoad(location);
				return;
			}
			cached = false;
			visible = true;
			Console.WriteLine("[chartboost] show rewarded video at " + location);
			if (didDisplayRewardedVideo != null) {
				didDisplayRewardedVideo(location);
			}
			UnityEngine.Engine.After(1f, () => {
				Console.WriteLine("[chartboost] rewarded video at " + location + " watched and closed");
				if (didCompleteRewardedVideo != null) {
					didCompleteRewardedVideo(location, 1);
				}
				if (didCloseRewardedVideo != null) {
					didCloseRewardedVideo(location);
				}
				visible = false;
			});
		}

		public static bool isAnyViewVisible() {
			return visible;
		}

		static void failToLoad(CBLocation location) {
			if (didFailToLoadRewardedVideo != null) {
				didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
			}
		}
	}
}
