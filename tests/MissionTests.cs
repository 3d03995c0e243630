/*
 * Drives the game through typed commands and checks the printed screen text, PlayerPrefs and
 * GamePlan fields for missions, enemy waves, power-ups, bosses, speed-up and cloud scrolling. Each
 * test starts a fresh session with Play or Start, then reads the "new ..." lines with Spawned.
 * Later steps in a test depend on the state the earlier commands left, so their order matters.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MissionTests : Session {

	/// <summary>
	/// The GamePlan is looked up by object name on each call, so the values it returns are the ones
	/// current at that moment.
	/// </summary>
	static GamePlan Plan(){
		return GameObject.Find("GamePlan").GetComponent<GamePlan>();
	}

	/// <summary>The clones that came into the scene, as the screen names them.</summary>
	static string[] Spawned(string printed, string pattern = @"\w+\[\d+\]\(Clone\) at x -?\d+|Life|SafeZone"){
		// The pattern is wrapped in a group after "new ", so only the name is returned: "new Life"
		// yields "Life".
		return Regex.Matches(printed, "new (" + pattern + ")").Select(m => m.Groups[1].Value).ToArray();
	}

	[Theory]
	[InlineData(1, 1, 1, 0, 0)]
	[InlineData(2, 6, 1, 2, 2)]
	[InlineData(3, 11, 0, 0, 0)]
	[InlineData(4, 16, 0, 0, 0)]
	public void P1_a_mission_sets_its_level_and_takes_that_level_s_counters(int mission, int level, int pickups, int lives, int shields){
		Play(1);
		// Going home and choosing the mission from the level map is the path under test. A fresh
		// Play would not exercise it.
		Type("click pause", "click home", "click play2", "mission " + mission);
		// The data rows step five levels per mission. For example, mission 3 expects level 11.
		Assert.Equal(level, PlayerPrefs.GetInt("level"));
		Assert.Equal(new[] { pickups, lives, shields }, new[] { Plan().pickupCounter, Plan().lifeCounter, Plan().shieldCounter });
	}

	[Theory]
	[InlineData(1, 1, @"Enemies\[[0-3]\]\(Clone\) at x 12")]
	[InlineData(1, 4, @"Enemies\[(1?\d|4\d)\]\(Clone\) at x 12")]
	[InlineData(2, 7, @"Enemies\[(1?\d|2[0-8])\]\(Clone\) at x 12|RightEnemies\[[0-3]\]\(Clone\) at x -12")]
	[InlineData(2, 10, @"Enemies\[([1-4]?\d)\]\(Clone\) at x 12|RightEnemies\[[5-9]\]\(Clone\) at x -12|Enemies\[5[12]\]\(Clone\) at x 0")]
	[InlineData(3, 13, @"Enemies\[(29|[34]\d)\]\(Clone\) at x 12|RightEnemies\[[5-9]\]\(Clone\) at x -12|Enemies\[5[12]\]\(Clone\) at x 0")]
	[InlineData(4, 16, @"Enemies\[(1?\d|2[0-8])\]\(Clone\) at x 12")]
	[InlineData(4, 17, @"Enemies\[(1?\d|2[0-8])\]\(Clone\) at x 12|RightEnemies\[[0-3]\]\(Clone\) at x -12")]
	[InlineData(4, 19, @"Enemies\[([12]?\d|3[0-8])\]\(Clone\) at x 12")]
	[InlineData(4, 20, @"Enemies\[([1-3]?\d|4[0-3])\]\(Clone\) at x 12")]
	public void P2_waves_come_once_a_spawn_rate_from_the_level_s_pool_and_stop_with_time(int mission, int level, string pool){
		Play(mission);
		// The level is stored after the mission has started, so the expected pool follows this
		// level rather than the mission's own.
		PlayerPrefs.SetInt("level", level);
		string printed = Type("wait 30");
		string[] enemies = Spawned(printed, @"\w*Enemies\[\d+\]\(Clone\) at x -?\d+");
		Assert.Equal(14, enemies.Length);
		// The anchors make every whole spawn name match one branch of the pool, not just contain
		// it.
		Assert.All(enemies, e => Assert.Matches("^(" + pool + ")$", e));
		// While the game is paused, thirty seconds bring no spawns of any kind.
		Assert.Empty(Spawned(Type("click pause", "wait 30")));
	}

	[Fact]
	public void P3_power_ups_come_after_their_waits_while_their_counters_last(){
		Play(2);
		string printed = Type("wait 9.5");
		Assert.Equal(new[] { "Life" }, Spawned(printed, "Life|SafeZone|Pickups"));
		printed = Type("wait 3");
		Assert.Contains("new Pickups[5](Clone) at x 12", printed);
		Assert.Contains("new SafeZone", printed);
		printed += Type("wait 30");
		// Ordinal sorting ignores the order of arrival. Over the whole run, the counters allow one
		// Life, one pickup and two SafeZones.
		Assert.Equal(new[] { "Life", "Pickups[5](Clone) at x 12", "SafeZone", "SafeZone" }, Spawned(printed, @"Life|SafeZone|Pickups\S+ at x 12").OrderBy(s => s, System.StringComparer.Ordinal));
		Assert.Empty(Spawned(Type("wait 30"), "Life|SafeZone|Pickups"));
		Play(1);
		// Mission 1 has one pickup and no lives or shields, matching its counters in P1.
		Assert.Equal(new[] { "Pickups[0](Clone) at x 12" }, Spawned(Type("wait 60"), @"Life|SafeZone|Pickups\S+ at x 12"));
	}

	[Fact]
	public void P4_a_boss_holds_the_waves_until_it_is_killed(){
		Play(1);
		int[][] companions = { new[] { 0, 1, 2, 3 }, new[] { 4, 5 }, new[] { 6, 7 }, new[] { 8, 9, 10 } };
		for(int n = 1; n <= 4; n++)
			Assert.Equal(new[] { "Bosses[" + (n - 1) + "]" }.Concat(companions[n - 1].Select(i => "BossCompanions[" + i + "]")),
				Spawned(Type("send GamePlan spawnBoss " + n)).Select(s => s.Split('(')[0]));
		// While a boss is alive, ten seconds bring no waves.
		Assert.Empty(Spawned(Type("wait 10")));
		Assert.Contains("Boss Killed", Type("send GamePlan BossKilled"));
		Assert.Equal(3, PlayerPrefs.GetInt("currmission"));
		PlayerPrefs.SetInt("level", 6);
		Assert.Single(Spawned(Type("wait 2.1"), @"Enemies\S+"));
	}

	[Fact]
	public void P5_speed_up_lowers_the_spawn_rate_down_to_a_hundredth(){
		Play(1);
		Type("send GamePlan speedUp");
		Assert.Equal(2 - Engine.frameTime / 80, Plan().spawnRate);
		Plan().spawnRate = 0.0101f;
		Type("send GamePlan speedUp", "send GamePlan speedUp");
		// Two calls are sent, but the expected rate has only one step taken off.
		Assert.Equal(0.0101f - Engine.frameTime / 80, Plan().spawnRate);
	}

	[Fact]
	public void C1_clouds_step_in_quarters_slide_back_each_tile_and_restore_the_offset(){
		Play(1);
		Material clouds = GameObject.Find("Clouds").GetComponent<Renderer>().sharedMaterial;
		Assert.Contains("Clouds (offset 0, at x 9.5", Type("wait 18.95"));
		Assert.Contains("Clouds (offset 0.25, at x 0.5", Type("wait 2"));
		Assert.Contains("Clouds (offset 0.5, at x 0.5", Type("wait 20"));
		Type("click pause", "click home");
		// The shared material is checked because its offset outlasts the scene. Going home must
		// reset it to zero.
		Assert.Equal(new Vector2(0, 0), clouds.GetTextureOffset("_MainTex"));
	}
}
