// Stand-in for the Google Mobile Ads plug-in, not the plug-in: no ad service can be reached here.
// A load succeeds for a non-empty ad unit id and fails for an empty one, a show uses the loaded ad
// up, and each call prints one line; IsLoaded prints nothing, as the levels ask it every frame.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs {
	}

	public class Reward : EventArgs {
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	static class Service {
		/// <summary>
		/// Prints the outcome of a load, marks the ad loaded or not, then raises the event that
		/// answers it.
		/// </summary>
		public static void Load(object ad, string kind, string adUnitId, ref bool isLoaded, EventHandler<EventArgs> loaded, EventHandler<AdFailedToLoadEventArgs> failed) {
			isLoaded = !string.IsNullOrEmpty(adUnitId);
			if (!isLoaded) {
				Console.WriteLine("Ads: " + kind + " failed to load: no ad unit id");
				if (failed != null) {
					failed(ad, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
				}
				return;
			}
			Console.WriteLine("Ads: " + kind + " " + adUnitId + " loaded");
			if (loaded != null) {
				loaded(ad, EventArgs.Empty);
			}
		}

		public static bool Show(string kind, ref bool loaded) {
			Console.WriteLine("Ads: " + kind + (loaded ? " shown" : " not loaded, nothing shown"));
			bool shown = loaded;
			loaded = false;
			return shown;
		}
	}

	public class BannerView {
		readonly string adUnitId;
		readonly AdPosition position;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.position = position;
		}

		/// <summary>
		/// A loaded banner shows at once, at its position.
		/// </summary>
		public void LoadAd(AdRequest request) {
			Service.Load(this, "banner at " + position, adUnitId, ref loaded, OnAdLoaded, OnAdFailedToLoad);
		}

		public void Show() {
			Console.WriteLine("Ads: banner shown");
		}

		public void Hide() {
			Console.WriteLine("Ads: banner hidden");
		}

		public void Destroy() {
			Console.WriteLine("Ads: banner destroyed");
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			Service.Load(this, "interstitial", adUnitId, ref loaded, OnAdLoaded, OnAdFailedToLoad);
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (Service.Show("interstitial", ref loaded) && OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy() {
			loaded = false;
			Console.WriteLine("Ads: interstitial destroyed");
		}
	}

	public class RewardBasedVideoAd {
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public static RewardBasedVideoAd Instance {
			get { return instance; }
		}

		public void LoadAd(AdRequest request, string adUnitId) {
			Service.Load(this, "rewarded video", adUnitId, ref loaded, OnAdLoaded, OnAdFailedToLoad);
		}

		public bool IsLoaded() {
			return loaded;
		}

		/// <summary>
		/// A watched video rewards, then closes.
		/// </summary>
		public void Show() {
			if (!Service.Show("rewarded video", ref loaded)) {
				return;
			}
			if (OnAdRewarded != null) {
				OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
			}
			if (OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}
	}
}
