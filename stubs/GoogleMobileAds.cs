// Stand-in for the ads SDK's GoogleMobileAds.Api, not the SDK: an interstitial that a request fills at once,
// and that a show uses up. Nothing is fetched or displayed.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class InterstitialAd {
		// Set only by a test, to leave requests unfilled.
		public static bool unfilled;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;

		public InterstitialAd (string adUnitId) {
		}

		public void LoadAd (AdRequest request) {
			if (!unfilled) {
				loaded = true;
				OnAdLoaded?.Invoke (this, EventArgs.Empty);
			}
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			Console.WriteLine ("Interstitial shown");
			loaded = false;
		}
	}
}
