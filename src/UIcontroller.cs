/*
 * Drives the game's menus and HUD in two scenes: scene 0 holds the main menu, settings, level map
 * and exit panels, and scene 1 holds gameplay, pause, save-me and gift panels. Panels live in
 * myMenues and are switched on and off by index, and the code tells which panel is open by looking
 * it up by name with GameObject.Find, so Update and BtnActions branch on those names. Coins,
 * scores, mission progress and the sound and music settings persist in PlayerPrefs, which every
 * method reads and writes directly. Ads and analytics components are found in Start and used later
 * by Update and the button handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class UIcontroller : MonoBehaviour {

	public Text health;
	public Text Score;
	public Text Bscore;
	public Text Coins;
	public Text missionText;
	public Text TotalCoinsEarned;
	public GoogleMobileAdsImplement gai;
	public GoogleAnalyticsV3 gav;
	public Toggle Tsound;
	public Toggle Tmusic;
	/// <summary>
	/// Level-map buttons; each button's GameObject name must be its mission number as an integer,
	/// because Update parses it.
	/// </summary>
	public Button[] myMissions;

	public int myCoins;
	public int myScore;
	public int BestScore;
	public AudioSource musics;
	public AudioClip clicked;
	/// <summary>
	/// Coins charged for the current save-me offer, set in gameOver and deducted by updateCoins.
	/// </summary>
	private int lifePrice;

	/// <summary>
	/// The same index means a different panel in each scene, for example 1 is the main menu in
	/// scene 0 and the pause menu in scene 1.
	/// </summary>
	public GameObject[] myMenues;
	public GameObject loading;
	public Text savemetext;
	/// <summary>
	/// Counts save-me purchases since the scene loaded, starting at 1; it resets only when the
	/// scene reloads.
	/// </summary>
	private int smcounter=1;
	/// <summary>
	/// Template for floating messages, cloned by updateCoins and by the reward callback.
	/// </summary>
	public GUIText msgs;

	void Start () {
		// Pause menus set the time scale to 0, and a scene loaded from them would otherwise stay
		// frozen.
		Time.timeScale = 1;
		// GetInt returns 0 for a missing key, so first-time progress starts at 2, which unlocks
		// mission button 1 on the level map.
		if(PlayerPrefs.GetInt("currmission") == 0){
			PlayerPrefs.SetInt("currmission",2);
		}
		if(Application.loadedLevel == 0){
			if(missionText)
				missionText.text = "Mission : " + PlayerPrefs.GetString("myMission");
			if(Coins)
				Coins.text = "Coins : " + PlayerPrefs.GetInt("currCoins").ToString();
			if(Bscore)
				Bscore.text = "Best Score : " + PlayerPrefs.GetInt("bestScore").ToString();
		}
		else if (Application.loadedLevel == 1){
			// Scene 1 shows the bare coin count, matching CoinsAmount, updateCoins and the reward
			// callback.
			if (Coins)
				Coins.text = PlayerPrefs.GetInt("currCoins").ToString();
		}
		
		// If no object named Ads exists, gai keeps whatever value was assigned in the Inspector.
		if(GameObject.Find("Ads"))
			gai = GameObject.Find("Ads").GetComponent<GoogleMobileAdsImplement>();

		if(GameObject.FindWithTag("GoogleAnalytics")){
			gav = GameObject.FindWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV3>();
			gav.StartSession();
			print ("i'm here..");
		}
		// Needs gav set, either by the tag lookup above or in the Inspector.
		if(Application.loadedLevel == 0)
			gav.LogScreen("MainMenu");
		else if(Application.loadedLevel == 1)
			gav.LogScreen("GamePlay");

	}

	/// <summary>
	/// Runs each frame: handles Escape and keeps the settings toggles and level-map buttons in step
	/// with PlayerPrefs while those panels are open.
	/// </summary>
	void Update () {
		if(Application.loadedLevel > 0){
			if(Input.GetKeyDown(KeyCode.Escape)){
				// Escape is ignored while any overlay panel is open, so the pause menu can't open
				// on top of them.
				if(GameObject.Find("PauseMenu") || GameObject.Find("MissionUp") || GameObject.Find("MissionFailed") || GameObject.Find("SaveMe") || GameObject.Find("Gift"))
					return;
				Time.timeScale = 0;
				myMenues[1].SetActive(true);
			}
		}
		else if (Application.loadedLevel == 0){
			// Escape goes back one step: settings or level map return to the main menu, and the
			// main menu opens the exit panel with an interstitial.
			if(Input.GetKeyDown(KeyCode.Escape)){
				if(GameObject.Find("SettingMenu")){
					myMenues[1].SetActive(true);
					myMenues[3].SetActive(false);
				}
				else if(GameObject.Find("LevelMap")){
					myMenues[1].SetActive(true);
					myMenues[2].SetActive(false);
				}
				else if(GameObject.Find("MainMenu")){
					myMenues[4].SetActive(true);
					myMenues[1].SetActive(false);
					gai.ShowInterstitial();
				}
			}
			if(GameObject.Find("SettingMenu")){
				// A stored 0 means on, so each toggle shows on for 0.
				if(PlayerPrefs.GetInt("myMusic") == 0)
					Tmusic.isOn = true;
				else
					Tmusic.isOn = false;	

				if(PlayerPrefs.GetInt("mySound") == 0)
					Tsound.isOn = true;
				else
					Tsound.isOn = false;	
			}
			if(GameObject.Find("LevelMap")){
				// The highest currmission is kept, as choosing an earlier mission lowers currmission.
				if(PlayerPrefs.GetInt("currmission") > PlayerPrefs.GetInt("maxmission"))
					PlayerPrefs.SetInt("maxmission",PlayerPrefs.GetInt("currmission"));
				for(int i = 0 ; i < myMissions.Length ; i++){
					// Button names must parse as integers or int.Parse throws. With maxmission 4,
					// buttons named 1 to 3 are enabled.
					if(int.Parse(myMissions[i].gameObject.name) < PlayerPrefs.GetInt("maxmission"))
						myMissions[i].interactable = true;
					else
						myMissions[i].interactable = false;
				}
			}
		}
	}

	public void replay(){
		Application.LoadLevel(Application.loadedLevel);
	}

	private void setHealth(int h){
		health.text = h.ToString();
	}

	/// <summary>
	/// Adds c to the stored coin total and shows the bare number.
	/// </summary>
	private void CoinsAmount(int c){
		myCoins = PlayerPrefs.GetInt("currCoins") + c;
		PlayerPrefs.SetInt("currCoins",myCoins);
		Coins.text = PlayerPrefs.GetInt("currCoins").ToString();
	}

	void Awake () {
	
		// Awake applies the music setting before any Start runs.
		musicControl();
	}

	void musicControl(){
		// Music is on when myMusic is 0, the default for a missing key; turning it off deactivates
		// the music object.
		if(PlayerPrefs.GetInt("myMusic") == 0)
			musics.gameObject.SetActive(true);
		else
			musics.gameObject.SetActive(false);
	}

	void Click(){
		// A mySound value of 1 means muted; the sound plays through this object's legacy audio
		// component.
		if(PlayerPrefs.GetInt("mySound") == 1)
			return;
		audio.PlayOneShot(clicked);
	}

	/// <summary>
	/// Adds s to this run's score and raises the stored best as soon as it is passed, so no
	/// end-of-game save is needed.
	/// </summary>
	void Scoring(int s){
		myScore = myScore + s;
		Score.text = myScore.ToString();

		if(myScore > PlayerPrefs.GetInt("bestScore"))
			PlayerPrefs.SetInt("bestScore",myScore);
	}

	/// <summary>
	/// Offers buying a life with coins, else the gift panel if a rewarded video is available, else
	/// panel 3.
	/// </summary>
	void gameOver(){
		// The price of a life grows with each purchase: 100, then 200, 300, and so on.
		lifePrice = 100*smcounter;
		// Example: at the second game over with 150 coins, the price is 200, which is too much, so
		// the gift or panel-3 path runs.
		if(PlayerPrefs.GetInt("currCoins") >=  lifePrice){
			savemetext.text = "Spend " + lifePrice + " coins for 1 life.";
			myMenues[4].SetActive(true);
		}
		else{
			if(HZIncentivizedAd.isAvailable("default")){
				myMenues[5].SetActive(true);
			}
			else{
				myMenues[3].SetActive(true);
				// This early return means the panel-3 path logs no game-over event.
				return;
			}
		}

		gav.LogEvent(new EventHitBuilder().SetEventCategory ("GamePlay").SetEventAction("GameOver_" + PlayerPrefs.GetInt("level")));
	}

	/// <summary>
	/// Runs when save-me is accepted: it charges the price set by the last gameOver and raises
	/// smcounter, so the next offer costs 100 more.
	/// </summary>
	private void updateCoins(){
		PlayerPrefs.SetInt("currCoins",PlayerPrefs.GetInt("currCoins") - lifePrice);
		Coins.text = PlayerPrefs.GetInt("currCoins").ToString();
		smcounter = smcounter + 1;
		GUIText clone = Instantiate(msgs) as GUIText;
		clone.text = "+1 life";
	}

	/// <summary>
	/// Plays the click sound, then checks each panel in order as a separate if. A later check sees
	/// panels an earlier branch just opened, so a button id must not also match in a panel that
	/// might be opened.
	/// </summary>
	public void BtnActions(string btn){
		Click();
		if(GameObject.Find("MainMenu")){
			// Stores the play mode that MissionSelection checks before loading scene 1.
			if(btn == "play2"){
				PlayerPrefs.SetString("play","two");
				myMenues[2].SetActive(true);
				myMenues[1].SetActive(false);
			}
			else if(btn == "share"){
				gai.GetComponent<Share>().share();
			}
			else if(btn == "rate"){
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.skyfighter");
			}
			else if(btn == "more"){
				Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
			}
			else if(btn == "exit"){
				// Exit only opens the exit panel with an interstitial; quitting needs yes there.
				myMenues[4].SetActive(true);
				myMenues[1].SetActive(false);
				gai.ShowInterstitial();
			}
			else if(btn == "settings"){
				myMenues[3].SetActive(true);
				myMenues[1].SetActive(false);
			}
		}
		if(GameObject.Find("ExitMenu")){
			if(btn == "yes"){
				Application.Quit();
			}
			else if(btn == "no"){
				myMenues[1].SetActive(true);
				myMenues[4].SetActive(false);
			}
			else if(btn == "add1"){
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
			}
		}
		if(GameObject.Find("SettingMenu")){
			if(btn == "sound"){
				if(PlayerPrefs.GetInt("mySound") == 0) 
					PlayerPrefs.SetInt("mySound",1);
				else
					PlayerPrefs.SetInt("mySound",0);
			}
			if(btn == "music"){
				if(PlayerPrefs.GetInt("myMusic") == 0) 
					PlayerPrefs.SetInt("myMusic",1);
				else
					PlayerPrefs.SetInt("myMusic",0);
				// Applies the new music setting at once; sound needs no call because Click reads
				// mySound each time.
				musicControl();
			}
			if(btn == "close"){
				myMenues[3].SetActive(false);
				myMenues[1].SetActive(true);
			}
		}
		if(GameObject.Find("PauseMenu")){
			if(btn == "resume"){
				// Undoes the time freeze set when pausing.
				Time.timeScale = 1;
				myMenues[1].SetActive(false);
			}
			else if(btn == "home"){
				gai.ShowInterstitial();
				// The loading panel shows until the new scene replaces this one; Start there
				// resets the time scale.
				loading.SetActive(true);
				Application.LoadLevel(0);
			}
			else if(btn == "retry"){
				gai.ShowInterstitial();
				loading.SetActive(true);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if(GameObject.Find("MissionUp")){
			if(btn == "home"){
				gai.ShowInterstitial();
				loading.SetActive(true);
				Application.LoadLevel(0);
			}
			else if(btn == "retry"){
				gai.ShowInterstitial();
				loading.SetActive(true);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if(GameObject.Find("MissionFailed")){
			if(btn == "home"){
				gai.ShowInterstitial();
				loading.SetActive(true);
				Application.LoadLevel(0);
			}
			else if(btn == "retry"){
				gai.ShowInterstitial();
				loading.SetActive(true);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if(GameObject.Find("SaveMe")){
			if(btn == "yes"){
				// Charges coins, hides save-me and revives through a curePlayer message to the
				// object named player, which must exist.
				updateCoins();
				myMenues[4].SetActive(false);
				GameObject.Find("player").SendMessage("curePlayer");
			}
			else if(btn == "no"){
				myMenues[4].SetActive(false);
				// Same fallback as gameOver: the gift panel if a video is available, otherwise
				// panel 3.
				if(HZIncentivizedAd.isAvailable("default")){
					myMenues[5].SetActive(true);
				}
				else{
					myMenues[3].SetActive(true);
					return;
				}
			}
		}
		if(GameObject.Find("Gift")){
			if(btn == "video"){
				watchVideo();
			}
			else if(btn == "close"){
				myMenues[5].SetActive(false);
				myMenues[3].SetActive(true);
			}
		}
		if(GameObject.Find("GamePlay")){
			// Gameplay buttons are ignored while an overlay panel is open.
			if(GameObject.Find("PauseMenu") || GameObject.Find("MissionUp") || GameObject.Find("MissionFailed") || GameObject.Find("SaveMe") || GameObject.Find("Gift"))
					return;
			if(btn == "pause"){
				Time.timeScale = 0;
				myMenues[1].SetActive(true);
				HZInterstitialAd.show("default");
			}
			else if(btn == "retry"){
				loading.SetActive(true);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	
	public void MissionSelection(int mission){
		if(GameObject.Find("LevelMap")){
			// Requires gai; the banner is hidden before leaving the map.
			gai.HideBanner();
			PlayerPrefs.SetString("myMission",mission.ToString());
			// Choosing mission n sets currmission n+1 for GamePlan; the level map keeps the highest
			// in maxmission, so replaying an earlier mission locks no button.
			PlayerPrefs.SetInt("currmission",mission+1);
			loading.SetActive(true);
			gai.ShowInterstitial();
			// Only the two-play mode loads scene 1; otherwise the loading panel stays up and no
			// scene loads.
			if(PlayerPrefs.GetString("play") == "two")
				Application.LoadLevel(1);
		}
	}

	/// <summary>
	/// Shows a rewarded video if one is available and registers a listener; completion grants 100
	/// coins and swaps gift panel 5 for panel 3.
	/// </summary>
	public void watchVideo(){
		if(HZIncentivizedAd.isAvailable("default")){
			HZIncentivizedAd.show("default");
			GameObject go = GameObject.FindGameObjectWithTag("GoogleAnalytics");
          	if (go != null) 
            	go.GetComponent<GoogleAnalyticsV3>().LogScreen("Watching Video");

            // Only the complete state changes game state; the other states just log.
            HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
          {
          	if (adState.Equals("show")){
          		Debug.Log("HeyzapAds show");
            }
          	if (adState.Equals("hide")){
          		Debug.Log("HeyzapAds hide");
            }
          	if (adState.Equals("fetched_failed")){
          		Debug.Log("HeyzapAds fetched_failed");
            }
          	if (adState.Equals("incentivized_result_complete")){
          		Debug.Log("HeyzapAds incentivized_result_complete");
            	PlayerPrefs.SetInt("currCoins",PlayerPrefs.GetInt("currCoins")+100);
				Coins.text = PlayerPrefs.GetInt("currCoins").ToString();
				GUIText clone = Instantiate(msgs) as GUIText;
				clone.text = "+100 coins";
				myMenues[5].SetActive(false);
				myMenues[3].SetActive(true);
          	}
          };
          // Assign the delegate to listen to ad events.
          HZIncentivizedAd.setDisplayListener(listener);

      }
      // This fetch runs on every call, after the if, whether or not a video was shown.
      HZIncentivizedAd.fetch("");
  }
}
