using UnityEngine;

/// <summary>
/// Shares the game's store link, the page that the "rate" button opens, through the platform's
/// share handler.
/// </summary>
public class Share : MonoBehaviour {

	public string storeLink = "https://play.google.com/store/apps/details?id=com.example.skyfighter";

	public void share(){
		Application.OpenURL("mailto:?body=" + System.Uri.EscapeDataString("Try this game: " + storeLink));
	}
}
