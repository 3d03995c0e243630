/*
 * Tests scene 1 through the commands that the console accepts: each test begins with Play(1),
 * types commands and checks the log and the last screen line. PlayerPrefs lives in a file and
 * HZIncentivizedAd.available is static, so tests set the values they rely on.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : Session {

	[Fact]
	public void G1_gameplay_start_shows_the_stored_coins(){
		PlayerPrefs.SetInt("currCoins", 250);
		string printed = Play(1);
		Assert.Contains("Analytics screen GamePlay", printed);
		// Parts print in the order given to the GamePlay panel: health, Score, Coins.
		Assert.Contains("GamePlay (Health \"\", Score \"\", Coins \"250\")", Last(printed));
	}

	[Fact]
	public void G2_pause_stops_time_until_resume_and_escape_waits_for_the_overlays(){
		Play(1);
		string printed = Type("click pause");
		Assert.Contains("Heyzap interstitial shown", printed);
		Assert.StartsWith("scene 1, timeScale 0: Music | GamePlay", Last(printed));
		Assert.Contains("| PauseMenu", Last(printed));
		Assert.StartsWith("scene 1, timeScale 1:", Last(Type("click resume")));
		printed = Last(Type("key escape"));
		Assert.StartsWith("scene 1, timeScale 0:", printed);
		Assert.Contains("| PauseMenu", printed);
		// Once gameOver has opened an overlay, escape is expected to leave time running.
		Type("click resume", "send UI gameOver");
		Assert.StartsWith("scene 1, timeScale 1:", Last(Type("key escape")));
	}

	[Fact]
	public void G2_home_and_retry_leave_the_pause_and_the_hud_retry_reloads(){
		Play(1);
		string printed = Type("click pause", "click home");
		Assert.Contains("interstitial shown", printed);
		Assert.StartsWith("scene 0, timeScale 1: Music | MainMenu", Last(printed));
		Play(1);
		printed = Type("click pause", "click retry");
		Assert.Contains("interstitial shown", printed);
		Assert.StartsWith("scene 1, timeScale 1: Music | GamePlay", Last(printed));
		// Retry from the HUD, without the pause, still reloads, so the GamePlay screen is logged
		// again.
		Assert.Contains("Analytics screen GamePlay", Type("click retry"));
	}

	/// <summary>
	/// Save-me costs 100, so 100 coins still qualify. With 99 coins the video is offered if
	/// available, else the mission fails, and the analytics event is expected only on the video
	/// path.
	/// </summary>
	[Theory]
	[InlineData(150, true, "SaveMe (SaveMeText \"Spend 100 coins for 1 life.\")")]
	[InlineData(100, true, "SaveMe (SaveMeText \"Spend 100 coins for 1 life.\")")]
	[InlineData(99, true, "| Gift |")]
	[InlineData(99, false, "| MissionFailed |")]
	public void G3_game_over_offers_a_life_then_a_video_then_the_failure(int coins, bool video, string panel){
		PlayerPrefs.SetInt("currCoins", coins);
		Play(1);
		HZIncentivizedAd.available = video;
		string printed = Type("send UI gameOver");
		Assert.Contains(panel, Last(printed));
		Assert.Equal(video, printed.Contains("Analytics event GamePlay / GameOver_1"));
	}

	[Fact]
	public void G4_save_me_yes_spends_the_price_and_cures_the_player(){
		PlayerPrefs.SetInt("currCoins", 300);
		Play(1);
		// Yes at 300 coins spends 100, leaving 200, and health reads 1, which curePlayer gives
		// from the new player's 0. The next price is 200, which spends the rest and raises health
		// to 2.
		string printed = Type("send UI gameOver", "click yes");
		Assert.Equal(200, PlayerPrefs.GetInt("currCoins"));
		Assert.Contains("new msgs(Clone) \"+1 life\"", printed);
		Assert.StartsWith("scene 1, timeScale 1: Music | GamePlay (Health \"1\", Score \"\", Coins \"200\") | Clouds", Last(printed));
		Assert.Contains("\"Spend 200 coins for 1 life.\"", Type("send UI gameOver"));
		Assert.Contains("GamePlay (Health \"2\", Score \"\", Coins \"0\") | Clouds", Last(Type("click yes")));
	}

	[Fact]
	public void G4_save_me_no_opens_the_gift_or_else_the_failure(){
		PlayerPrefs.SetInt("currCoins", 300);
		Play(1);
		Assert.Contains("| Gift |", Last(Type("send UI gameOver", "click no")));
		Type("click close", "click retry", "send UI gameOver");
		HZIncentivizedAd.available = false;
		Assert.Contains("| MissionFailed |", Last(Type("click no")));
	}

	[Fact]
	public void G5_the_watched_video_gives_100_coins_and_close_fails_the_mission(){
		PlayerPrefs.SetInt("currCoins", 50);
		Play(1);
		// The video's callbacks are queued with Engine.Later and run in the frame that this
		// command triggers, so 50 + 100 = 150 coins are stored at once.
		string printed = Type("send UI gameOver", "click video");
		Assert.Equal(150, PlayerPrefs.GetInt("currCoins"));
		Assert.Contains("new msgs(Clone) \"+100 coins\"", printed);
		Assert.Contains("Heyzap video fetched", printed);
		Assert.Contains("(Health \"\", Score \"\", Coins \"150\") | MissionFailed | Clouds", Last(printed));
		Type("click retry");
		PlayerPrefs.SetInt("currCoins", 0);
		Assert.Contains("| MissionFailed |", Last(Type("send UI gameOver", "click close")));
	}

	[Fact]
	public void G6_mission_failed_and_mission_up_go_home_or_retry(){
		Play(1);
		Assert.StartsWith("scene 0", Last(Type("send UI gameOver", "click video", "click home")));
		Play(1);
		Assert.StartsWith("scene 1, timeScale 1: Music | GamePlay (", Last(Type("send UI gameOver", "click video", "click retry")));
		// GameObject.Find skips inactive objects, so the hidden panel is reached through
		// Engine.objects.
		Engine.objects.Find(o => o.name == "MissionUp").SetActive(true);
		Assert.StartsWith("scene 1, timeScale 1: Music | GamePlay (", Last(Type("click retry")));
		Engine.objects.Find(o => o.name == "MissionUp").SetActive(true);
		Assert.StartsWith("scene 0", Last(Type("click home")));
	}

	[Fact]
	public void G7_scoring_adds_up_and_stores_a_beaten_best_score(){
		PlayerPrefs.SetInt("bestScore", 50);
		Play(1);
		// 40 is below the stored 50, so the best score stays; 80 beats it and is stored.
		Assert.Contains("Score \"40\"", Type("send UI Scoring 40"));
		Assert.Equal(50, PlayerPrefs.GetInt("bestScore"));
		Assert.Contains("Score \"80\"", Type("send UI Scoring 40"));
		Assert.Equal(80, PlayerPrefs.GetInt("bestScore"));
	}

	[Fact]
	public void G8_coins_are_added_to_the_stored_total(){
		PlayerPrefs.SetInt("currCoins", 10);
		Play(1);
		// 10 + 30 - 35 = 5; the negative amount converts to int like any other.
		Assert.Contains("Coins \"5\"", Type("send UI CoinsAmount 30", "send UI CoinsAmount -35"));
		Assert.Equal(5, PlayerPrefs.GetInt("currCoins"));
	}

	[Fact]
	public void G9_health_is_shown(){
		Play(1);
		Assert.Contains("Health \"3\"", Type("send UI setHealth 3"));
	}
}
