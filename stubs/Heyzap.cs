// Stand-in for the Heyzap ads SDK, an ad network that is not reached from here: a network with fill,
// whose video is available until it is shown and again after a fetch. Showing the video reports
// "show", "incentivized_result_complete" and "hide" at the next frame, as the SDK's callbacks come,
// to the listener set by then.
using UnityEngine;

public class HZIncentivizedAd {
	public delegate void AdDisplayListener(string adState, string adTag);

	internal static bool available = true;
	static AdDisplayListener listener;

	public static bool isAvailable(string tag){
		return available;
	}

	public static void show(string tag){
		available = false;
		Debug.Log("Heyzap video shown (" + tag + ")");
		Engine.Later(delegate {
			foreach(string state in new string[] { "show", "incentivized_result_complete", "hide" })
				if(listener != null)
					listener(state, tag);
		});
	}

	public static void fetch(string tag){
		available = true;
		Debug.Log("Heyzap video fetched (" + tag + ")");
	}

	public static void setDisplayListener(AdDisplayListener displayListener){
		listener = displayListener;
	}
}

public class HZInterstitialAd {
	public static void show(string tag){
		Debug.Log("Heyzap interstitial shown (" + tag + ")");
	}
}
