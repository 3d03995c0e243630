// The start: does the engine's part. It builds the two scenes as Unity would load them from the
// scene files, runs the frames, and reads typed commands, one a line, until the end of its input or
// Quit; after each command it prints the screen.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static state links the two halves: the scene builders fill shown through Show, and Screen reads
/// shown and seen after every command. Common clears shown at each load, while seen keeps every
/// clone already reported for the whole run.
/// </summary>
public static class Program {

	const string usage = "commands: click NAME | mission N | key escape | send OBJECT MESSAGE [NUMBER] | wait SECONDS";

	// The panels and other objects that the screen shows while they are active, with their parts.
	static List<KeyValuePair<GameObject, Component[]>> shown = new List<KeyValuePair<GameObject, Component[]>>();
	static HashSet<GameObject> seen = new HashSet<GameObject>();

	public static void Main(){
		System.Console.WriteLine(usage);
		Start();
		string line;
		// Quit is tested before each read, so a command that calls Application.Quit stops the loop
		// without reading more input.
		while(!Engine.quit && (line = System.Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start(){
		Engine.Begin(Menu, Gameplay);
		// Begin builds scene 0 at once, but its scripts' Awake and Start run only in this frame,
		// so the first screen already shows what they set.
		Engine.Frame();
		System.Console.WriteLine(Screen());
	}

	public static void Do(string line){
		// Repeated spaces are dropped; an empty line gives no words and ends in usage, with no
		// frame and no screen.
		string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		// One frame by default is enough for a pending LoadLevel to take effect, since Frame loads
		// the scene before anything else.
		int frames = 1;
		double seconds;
		// Click and mission reach the UI's UIcontroller by method name. Send converts its optional
		// word to the receiver's parameter type, so "send UI Scoring 40" passes the int 40, and a
		// missing object falls to usage. Wait turns seconds into frames: 0.5 at 60 frames a second
		// gives 30, and a negative wait runs none.
		if(w.Length == 2 && w[0] == "click")
			Engine.Call(GameObject.Find("UI").GetComponent<UIcontroller>(), "BtnActions", w[1]);
		else if(w.Length == 2 && w[0] == "mission")
			Engine.Call(GameObject.Find("UI").GetComponent<UIcontroller>(), "MissionSelection", w[1]);
		else if(w.Length == 2 && w[0] == "key" && w[1] == "escape")
			Engine.Press(KeyCode.Escape);
		else if((w.Length == 3 || w.Length == 4) && w[0] == "send" && GameObject.Find(w[1]))
			GameObject.Find(w[1]).SendMessage(w[2], w.Length == 4 ? w[3] : null);
		else if(w.Length == 2 && w[0] == "wait" && double.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			frames = (int)System.Math.Round(seconds / Engine.frameTime);
		else {
			System.Console.WriteLine(usage);
			return;
		}
		// Under timeScale 0 each frame still runs but adds nothing to Time.time, so a wait moves
		// no paused game time.
		for(int i = 0; i < frames; i++)
			Engine.Frame();
		System.Console.WriteLine(Screen());
	}

	/// <summary>
	/// Builds one line of scene index, time scale and every active shown object with its parts,
	/// such as "scene 0, timeScale 1: Music | ExitMenu". One more line follows for each clone not
	/// printed before.
	/// </summary>
	static string Screen(){
		List<string> parts = new List<string>();
		foreach(KeyValuePair<GameObject, Component[]> panel in shown){
			if(!panel.Key.active)
				continue;
			List<string> items = new List<string>();
			// Parts must be Text, Toggle, Renderer or Button. A Button is listed only while
			// interactable, so LevelMap shows just the enabled missions, as in "LevelMap ([1],
			// [2])".
			foreach(Component part in panel.Value){
				Text text = part as Text;
				Toggle toggle = part as Toggle;
				Renderer look = part as Renderer;
				if(text)
					items.Add(part.gameObject.name + " \"" + text.text + "\"");
				else if(toggle)
					items.Add(part.gameObject.name + (toggle.isOn ? " on" : " off"));
				else if(look)
					items.Add("offset " + look.sharedMaterial.GetTextureOffset("_MainTex").x + ", at x " + part.transform.position.x.ToString("0.##"));
				else if(((Button)part).interactable)
					items.Add("[" + part.gameObject.name + "]");
			}
			parts.Add(panel.Key.name + (items.Count > 0 ? " (" + string.Join(", ", items) + ")" : ""));
		}
		string screen = "scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ": " + string.Join(" | ", parts);
		// Prefabs are kept out of Engine.objects, so only their Instantiate copies, named with
		// "(Clone)", appear here.
		foreach(GameObject o in Engine.objects){
			if(!o.name.EndsWith("(Clone)") || !seen.Add(o))
				continue;
			GUIText message = o.GetComponent<GUIText>();
			// A clone with a GUIText prints its text, such as "+1 life"; any other clone prints
			// its x.
			screen += "\n  new " + o.name + (message ? " \"" + message.text + "\"" : " at x " + o.transform.position.x);
		}
		return screen;
	}

	static T Part<T>(string name) where T : Component, new(){
		// The new GameObject registers itself in Engine.objects, so Find reaches it and Frame runs
		// its scripts.
		return Engine.Add<T>(new GameObject(name));
	}

	static GameObject Show(GameObject o, params Component[] parts){
		// Screen prints in the order of these calls, which is why an active Music always comes
		// first.
		shown.Add(new KeyValuePair<GameObject, Component[]>(o, parts));
		return o;
	}

	static GameObject Panel(string name, bool active, params Component[] parts){
		GameObject panel = Show(new GameObject(name), parts);
		panel.SetActive(active);
		return panel;
	}

	static GameObject[] Prefabs(string slot, int count){
		GameObject[] prefabs = new GameObject[count];
		for(int i = 0; i < count; i++)
			prefabs[i] = Engine.Prefab(slot + "[" + i + "]");
		return prefabs;
	}

	// What both scenes hold: the UI with its click sound, the music, the loading panel, the ads and
	// the analytics object.
	static UIcontroller Common(){
		// Load has already disabled and dropped the old scene's objects; without this clear, their
		// entries would pile up in shown at each load.
		shown.Clear();
		GameObject o = new GameObject("UI");
		UIcontroller ui = Engine.Add<UIcontroller>(o);
		Engine.Add<AudioSource>(o);
		// AudioSource.PlayOneShot logs the clip's name, which gives the "Sound clicked" line.
		ui.clicked = new AudioClip { name = "clicked" };
		ui.musics = Part<AudioSource>("Music");
		Show(ui.musics.gameObject);
		ui.loading = Panel("Loading", false);
		Engine.Add<Share>(Part<GoogleMobileAdsImplement>("Ads").gameObject);
		Part<GoogleAnalyticsV3>("GAv3").gameObject.tag = "GoogleAnalytics";
		return ui;
	}

	static void Menu(){
		UIcontroller ui = Common();
		ui.missionText = Part<Text>("Mission");
		ui.Coins = Part<Text>("Coins");
		ui.Bscore = Part<Text>("BestScore");
		ui.Tsound = Part<Toggle>("Sound");
		ui.Tmusic = Part<Toggle>("MusicToggle");
		ui.myMissions = new Button[4];
		for(int i = 0; i < ui.myMissions.Length; i++)
			ui.myMissions[i] = Part<Button>((i + 1).ToString());
		ui.myMenues = new GameObject[] {
			Panel("Base", false),
			Panel("MainMenu", true, ui.missionText, ui.Coins, ui.Bscore),
			Panel("LevelMap", false, ui.myMissions),
			Panel("SettingMenu", false, ui.Tsound, ui.Tmusic),
			Panel("ExitMenu", false)
		};
	}

	static void Gameplay(){
		UIcontroller ui = Common();
		ui.health = Part<Text>("Health");
		ui.Score = Part<Text>("Score");
		ui.Coins = Part<Text>("Coins");
		ui.savemetext = Part<Text>("SaveMeText");
		// msgs is a prefab with a GUIText, so each message reaches the screen only through its
		// clone.
		ui.msgs = Engine.Add<GUIText>(Engine.Prefab("msgs"));
		ui.myMenues = new GameObject[] {
			Panel("GamePlay", true, ui.health, ui.Score, ui.Coins),
			Panel("PauseMenu", false),
			Panel("MissionUp", false),
			Panel("MissionFailed", false),
			Panel("SaveMe", false, ui.savemetext),
			Panel("Gift", false)
		};

		GamePlan plan = Part<GamePlan>("GamePlan");
		plan.Enemies = Prefabs("Enemies", 53);
		plan.RightEnemies = Prefabs("RightEnemies", 10);
		plan.Bosses = Prefabs("Bosses", 4);
		plan.BossCompanions = Prefabs("BossCompanions", 11);
		plan.Pickups = Prefabs("Pickups", 20);
		plan.Life = Engine.Prefab("Life");
		plan.SafeZone = Engine.Prefab("SafeZone");
		plan.spawnerRight = new GameObject("SpawnerRight");
		plan.spawnerRight.transform.position = new Vector3(12, 0, 0);
		plan.spawnerLeft = new GameObject("SpawnerLeft");
		plan.spawnerLeft.transform.position = new Vector3(-12, 0, 0);
		plan.minHeight = -4;
		plan.maxHeight = 4;
		plan.spawnRate = 2;

		Part<Player>("player");

		// The new Material has no stored offset, so Screen prints offset 0 until something sets
		// it.
		Moving clouds = Part<Moving>("Clouds");
		Renderer look = Engine.Add<Renderer>(clouds.gameObject);
		look.sharedMaterial = new Material { name = "Clouds" };
		Show(clouds.gameObject, look);
		clouds.scrollSpeed = 0.5f;
		clouds.tileSizeZ = 10;
	}
}
