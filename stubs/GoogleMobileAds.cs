// Stand-in for the Google Mobile Ads (AdMob) SDK: interstitials that fill at once (or never, under ADS_NO_FILL
// other than "video", which leaves only the rewarded video without fill) and close after one second.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	/// <summary>Named only by src's banner interface; no banner is shown here.</summary>
	public class AdSize {
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosed;
#pragma warning disable 67 // subscribed by src, never raised here
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 67

		string unitId;
		bool loaded;
		bool destroyed;

		public InterstitialAd(string unitId) {
			this.unitId = unitId;
		}

		public void LoadAd(AdRequest request) {
			if (destroyed) {
				return;
			}
			string noFill = Environment.GetEnvironmentVariable("ADS_NO_FILL");
			if (!string.IsNullOrEmpty(noFill) && noFill != "video") {
				Console.WriteLine("[admob] load " + unitId + ": no fill");
				if (AdFailedToLoad != null) {
					AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs();
					args.Message = "No fill";
					AdFailedToLoad(this, args);
				}
				return;
			}
			loaded = true;
			Console.WriteLine("[admob] load " + unitId + ": loaded");
			if (AdLoaded != null) {
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded() {
			return loaded && !destroyed;
		}

		// An interstitial shows once: it is no longer loaded after Show.
		public void Show() {
			if (!IsLoaded()) {
				Console.WriteLine("[admob] show: not loaded");
				return;
			}
			loaded = false;
			Console.WriteLine("[admob] show");
			if (AdOpened != null) {
				AdOpened(this, EventArgs.Empty);
			}
			UnityEngine.Engine.After(1f, () => {
				if (destroyed) {
					return;
				}
				Console.WriteLine("[admob] closed");
				if (AdClosed != null) {
					AdClosed(this, EventArgs.Empty);
				}
			});
		}

		public void Destroy() {
			loaded = false;
			destroyed = true;
			Console.WriteLine("[admob] destroy");
		}
	}
}
