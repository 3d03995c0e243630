// Stand-in for the Google Mobile Ads SDK, an ad service that is not reached from here: the request
// and size types that the game's ad code uses, and one ad client that keeps its ad's state and logs
// each call instead of showing an ad.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize Banner = new AdSize("Banner");
		string name;

		AdSize(string name){
			this.name = name;
		}

		public override string ToString(){
			return name;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build(){
				return new AdRequest();
			}
		}
	}
}

namespace GoogleMobileAds.Common {
	using GoogleMobileAds.Api;

	/// <summary>The platform's client for one banner or one interstitial.</summary>
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient {
		string adUnitId;
		bool loaded;
		internal bool shown;

		void Log(string what){
			Debug.Log("Ad " + adUnitId + ": " + what);
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position){
			this.adUnitId = adUnitId;
			Log(adSize + " banner created at the " + position);
		}

		public void CreateInterstitialAd(string adUnitId){
			this.adUnitId = adUnitId;
			Log("interstitial created");
		}

		public void LoadAd(AdRequest request){
			loaded = true;
			Log("loaded");
		}

		public bool IsLoaded(){
			return loaded;
		}

		public void ShowBannerView(){
			shown = true;
			Log("banner shown");
		}

		public void HideBannerView(){
			shown = false;
			Log("banner hidden");
		}

		public void ShowInterstitial(){
			if(!loaded){
				Log("no interstitial loaded");
				return;
			}
			loaded = false;
			shown = true;
			Log("interstitial shown");
		}

		public void DestroyBannerView(){
			DestroyInterstitial();
		}

		public void DestroyInterstitial(){
			loaded = shown = false;
			Log("destroyed");
		}
	}
}
