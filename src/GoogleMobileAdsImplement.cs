using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Shows the banner from the start and an interstitial on demand; lives on the "Ads" object, where
/// UIcontroller finds it.
/// </summary>
public class GoogleMobileAdsImplement : MonoBehaviour {

	public string bannerId = "ca-app-pub-0000000000000000/0000000000";
	public string interstitialId = "ca-app-pub-0000000000000000/0000000001";

	private IGoogleMobileAdsBannerClient banner;
	private IGoogleMobileAdsInterstitialClient interstitial;

	void Start () {
		banner = new AdClient();
		banner.CreateBannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest.Builder().Build());
		banner.ShowBannerView();

		interstitial = new AdClient();
		interstitial.CreateInterstitialAd(interstitialId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitial(){
		if(interstitial.IsLoaded()){
			interstitial.ShowInterstitial();
			// Each interstitial shows once, so the next one is requested at once.
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public void HideBanner(){
		banner.HideBannerView();
	}
}
