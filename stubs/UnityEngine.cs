// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which cannot run here: only the
// members that the game's scripts call, plus Engine, this stand-in's own class, through which the
// start (example/) and the tests build scenes, press keys and run frames.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("example")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool(Object o){
			return o != null;
		}

		public static Object Instantiate(Object original){
			Component part = original as Component;
			GameObject source = part ? part.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			foreach(Component c in source.components){
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				MonoBehaviour script = clone as MonoBehaviour;
				if(script)
					script.awoken = script.started = false;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			return part ? copy.components[source.components.IndexOf(part)] : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			Object copy = Instantiate(original);
			((copy as GameObject) ?? ((Component)copy).gameObject).transform.position = position;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = Engine.Add<Transform>(this);
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.active && o.name == name);
		}

		public static GameObject FindWithTag(string tag){
			return Engine.objects.Find(o => o.active && o.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return FindWithTag(tag);
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}

		public void SetActive(bool value){
			bool was = active;
			active = value;
			if(was && !value)
				foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
					Engine.Call(script, "OnDisable");
		}

		public void SendMessage(string methodName, object value = null){
			bool received = false;
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(script, methodName, value);
			if(!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public static void print(object message){
			Debug.Log(message);
		}

		public void StartCoroutine(IEnumerator routine){
			Engine.Step(routine);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public static readonly Vector3 right = new Vector3(1, 0, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	/// <summary>Keeps the Euler angles that it is built from.</summary>
	public struct Quaternion {
		public float x, y, z;

		public static Quaternion Euler(float x, float y, float z){
			return new Quaternion { x = x, y = y, z = z };
		}
	}

	public static class Mathf {
		public static float Floor(float f){
			return (float)System.Math.Floor(f);
		}

		public static float Repeat(float t, float length){
			return System.Math.Clamp(t - Floor(t / length) * length, 0, length);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max){
			return random.Next(min, max);
		}

		public static float Range(float min, float max){
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	/// <summary>Kept in a plain text file in the working directory, a key and its value a line.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if(values == null){
					values = new Dictionary<string, string>();
					if(File.Exists(file))
						foreach(string line in File.ReadAllLines(file))
							values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key){
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}

		public static string GetString(string key){
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value){
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value){
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll(){
			Values.Clear();
			File.Delete(file);
		}
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel(int index){
			Engine.next = index;
		}

		public static void OpenURL(string url){
			Debug.Log("OpenURL " + url);
		}

		public static void Quit(){
			Debug.Log("Quit");
			Engine.quit = true;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key){
			return Engine.key == key;
		}
	}

	public static class Debug {
		public static void Log(object message){
			System.Console.WriteLine(message);
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string propertyName){
			Vector2 offset;
			offsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset){
			offsets[propertyName] = offset;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip){
			Debug.Log("Sound " + clip.name);
		}
	}

	public class GUIText : Component {
		public string text;
	}

	/// <summary>
	/// The stand-in's own engine loop: the scene builders by index, the scene's objects, the key
	/// pressed for this frame, and the frames themselves.
	/// </summary>
	public static class Engine {
		public const float frameTime = 1f / 60;
		public static System.Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static KeyCode key;
		internal static int next = -1;
		static List<System.Action> later = new List<System.Action>();
		static List<KeyValuePair<float, IEnumerator>> routines = new List<KeyValuePair<float, IEnumerator>>();

		/// <summary>Sets the scene builders and loads scene 0 on a fresh engine.</summary>
		public static void Begin(params System.Action[] builders){
			scenes = builders;
			quit = false;
			key = KeyCode.None;
			later.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Load(0);
		}

		/// <summary>
		/// Disables the scene's objects, as unloading does, and replaces them by those that the scene's
		/// builder makes.
		/// </summary>
		public static void Load(int index){
			next = -1;
			foreach(GameObject o in objects.ToList())
				o.SetActive(false);
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = index;
			scenes[index]();
		}

		public static T Add<T>(GameObject o) where T : Component, new(){
			T part = new T();
			part.gameObject = o;
			o.components.Add(part);
			return part;
		}

		/// <summary>An object kept outside the scene, as a prefab is.</summary>
		public static GameObject Prefab(string name){
			GameObject o = new GameObject(name);
			objects.Remove(o);
			return o;
		}

		/// <summary>A key press, seen by Input.GetKeyDown during the next frame.</summary>
		public static void Press(KeyCode pressed){
			key = pressed;
		}

		/// <summary>Runs an action at the start of the next frame, as an SDK's callback comes.</summary>
		public static void Later(System.Action action){
			later.Add(action);
		}

		/// <summary>
		/// Calls a method of any access on a script, converting the value to its parameter; as Unity
		/// does, an exception is logged and the game goes on. False when the script has no such method.
		/// </summary>
		public static bool Call(MonoBehaviour script, string methodName, object value = null){
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null)
				return false;
			try {
				ParameterInfo[] parameters = method.GetParameters();
				method.Invoke(script, parameters.Length == 0 ? null : new object[] { System.Convert.ChangeType(value, parameters[0].ParameterType) });
			}
			catch(System.Exception e){
				e = e.InnerException ?? e;
				Debug.Log(e.GetType().Name + ": " + e.Message);
			}
			return true;
		}

		internal static void Step(IEnumerator routine){
			if(routine.MoveNext()){
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<float, IEnumerator>(Time.time + (wait != null ? wait.seconds : 0), routine));
			}
		}

		/// <summary>
		/// One frame: a pending scene load, the callbacks due, then Awake, Start and Update on the
		/// scripts of the active objects, then the coroutines whose wait has passed in game time.
		/// </summary>
		public static void Frame(){
			if(next >= 0)
				Load(next);
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<System.Action> due = later;
			later = new List<System.Action>();
			foreach(System.Action action in due)
				action();
			List<MonoBehaviour> scripts = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour script in scripts)
				if(!script.awoken && script.gameObject.active){
					script.awoken = true;
					Call(script, "Awake");
				}
			foreach(MonoBehaviour script in scripts)
				if(!script.started && script.gameObject.active){
					script.started = true;
					Call(script, "Start");
				}
			foreach(MonoBehaviour script in scripts)
				if(script.gameObject.active)
					Call(script, "Update");
			foreach(KeyValuePair<float, IEnumerator> routine in routines.ToList())
				if(Time.time >= routine.Key && routines.Remove(routine))
					Step(routine.Value);
			key = KeyCode.None;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Toggle : Component {
		public bool isOn;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
