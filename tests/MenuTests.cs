/*
 * Tests the menu scene: each test starts scene 0, often after storing values, types clicks and
 * keys, and checks the stored values, the log and the last screen line. In the stored settings 1
 * means off, as M4 shows.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Session {

	[Fact]
	public void M1_first_start_shows_the_menu_with_music_analytics_and_banner(){
		string printed = Start();
		// With nothing stored, currmission is expected to become 2 at start.
		Assert.Equal(2, PlayerPrefs.GetInt("currmission"));
		Assert.Equal("scene 0, timeScale 1: Music | MainMenu (Mission \"Mission : \", Coins \"Coins : 0\", BestScore \"Best Score : 0\")", Last(printed).Trim());
		Assert.Contains("Analytics session started\ni'm here..\nAnalytics screen MainMenu", printed);
		Assert.Contains("banner shown", printed);
	}

	[Fact]
	public void M1_a_later_start_shows_stored_values_and_keeps_music_off(){
		PlayerPrefs.SetInt("currmission", 4);
		PlayerPrefs.SetString("myMission", "3");
		PlayerPrefs.SetInt("currCoins", 250);
		PlayerPrefs.SetInt("bestScore", 900);
		PlayerPrefs.SetInt("myMusic", 1);
		string printed = Start();
		Assert.Equal(4, PlayerPrefs.GetInt("currmission"));
		// With myMusic at 1 the Music object is inactive, so the line lacks "Music |".
		Assert.Equal("scene 0, timeScale 1: MainMenu (Mission \"Mission : 3\", Coins \"Coins : 250\", BestScore \"Best Score : 900\")", Last(printed).Trim());
	}

	[Fact]
	public void M2_play_opens_the_level_map_with_the_missions_below_currmission(){
		Start();
		PlayerPrefs.SetInt("currmission", 3);
		string printed = Type("click play2");
		Assert.Equal("two", PlayerPrefs.GetString("play"));
		// A currmission of 3 leaves missions 1 and 2 interactable, and those are the only buttons
		// that Screen lists.
		Assert.Equal("scene 0, timeScale 1: Music | LevelMap ([1], [2])", Last(printed).Trim());
	}

	[Fact]
	public void M3_a_mission_is_stored_and_the_gameplay_scene_loads(){
		Start();
		string printed = Type("click play2", "mission 2");
		Assert.Equal("2", PlayerPrefs.GetString("myMission"));
		Assert.Equal(3, PlayerPrefs.GetInt("currmission"));
		Assert.Contains("banner hidden", printed);
		Assert.Contains("interstitial shown", printed);
		Assert.StartsWith("scene 1, timeScale 1: Music | GamePlay", Last(printed));
		printed = Type("click pause", "click home", "click play2", "mission 1", "click pause", "click home", "click play2");
		// Mission 2 set currmission to 3 and mission 1 then sets it to 2, so the value follows the
		// last choice rather than the highest.
		Assert.Equal(2, PlayerPrefs.GetInt("currmission"));
		Assert.Equal("scene 0, timeScale 1: Music | LevelMap ([1], [2])", Last(printed).Trim());
	}

	[Fact]
	public void M3_without_play_two_the_loading_panel_stays(){
		Start();
		Type("click play2");
		PlayerPrefs.SetString("play", "one");
		string printed = Type("mission 1");
		// Without "two" stored under play, the scene stays 0 and Loading stays on. It prints
		// before LevelMap because Common shows it first.
		Assert.Equal("scene 0, timeScale 1: Music | Loading | LevelMap ([1])", Last(printed).Trim());
	}

	[Fact]
	public void M4_settings_flip_sound_and_music(){
		Start();
		Assert.Contains("SettingMenu (Sound on, MusicToggle on)", Type("click settings"));
		// Turning both off stores 1 for each and hides Music; turning them on again shows it.
		Assert.Equal("scene 0, timeScale 1: SettingMenu (Sound off, MusicToggle off)", Last(Type("click sound", "click music")).Trim());
		Assert.Equal(1, PlayerPrefs.GetInt("mySound"));
		Assert.Equal(1, PlayerPrefs.GetInt("myMusic"));
		Assert.Equal("scene 0, timeScale 1: Music | SettingMenu (Sound on, MusicToggle on)", Last(Type("click sound", "click music")).Trim());
		Assert.StartsWith("scene 0, timeScale 1: Music | MainMenu", Last(Type("click close")));
	}

	[Fact]
	public void M5_exit_menu_shows_an_interstitial_and_quits_on_yes(){
		Start();
		string printed = Type("click exit");
		Assert.Contains("interstitial shown", printed);
		Assert.Equal("scene 0, timeScale 1: Music | ExitMenu", Last(printed).Trim());
		Assert.Contains("| MainMenu", Type("click no"));
		printed = Type("key escape", "click add1");
		Assert.Contains("interstitial shown", printed);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.othergame", printed);
		Assert.Contains("Quit", Type("click yes"));
		// Application.Quit sets Engine.quit, which also ends Program.Main's loop.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void M6_rate_more_and_share_open_the_store_pages(){
		Start();
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.skyfighter", Type("click rate"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", Type("click more"));
		// Share escapes its text with EscapeDataString, which leaves letters and dots alone, so
		// the package name is found unchanged.
		Assert.Contains("com.example.skyfighter", Type("click share"));
	}

	[Fact]
	public void M7_escape_goes_back_from_settings_and_level_map(){
		Start();
		Assert.Contains("| MainMenu", Last(Type("click settings", "key escape")));
		Assert.Contains("| MainMenu", Last(Type("click play2", "key escape")));
	}

	[Fact]
	public void M8_a_button_clicks_unless_sound_is_off(){
		Start();
		Assert.Contains("Sound clicked", Type("click rate"));
		PlayerPrefs.SetInt("mySound", 1);
		// mySound is set after the start, so the test expects it to be read at each click.
		Assert.DoesNotContain("Sound clicked", Type("click rate"));
	}
}
