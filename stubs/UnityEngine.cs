// Stand-in for the Unity engine (with its UI, scene manager and ads): only what the game's scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static List<Object> live = new List<Object>();
		public Object(){ live.Add(this); }
		public static Object FindObjectOfType(System.Type t){ return live.FirstOrDefault(t.IsInstanceOfType); }
		/// <summary>
		/// Inactive objects are returned too, unlike Unity, which skips them.
		/// </summary>
		public static Object[] FindObjectsOfType(System.Type t){ return live.Where(t.IsInstanceOfType).ToArray(); }
	}
	public class GameObject : Object {
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		List<Component> comps = new List<Component>();
		public GameObject(string n){ name = n; transform = AddComponent<Transform>(); }
		public void SetActive(bool a){ activeSelf = a; }
		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			comps.Add(c);
			return c;
		}
		/// <summary>
		/// A missing method is silently skipped, unlike Unity's default SendMessage, which reports
		/// an error.
		/// </summary>
		public void SendMessage(string m){
			foreach(Component c in comps.ToArray()){
				MethodInfo f = c.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(f != null) f.Invoke(c, null);
			}
		}
	}
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}
	public class Transform : Component {
		public Transform parent;
	}
	public class MonoBehaviour : Component {
		/// <summary>
		/// Each yielded value is cast to WaitForSeconds, unlike Unity, which also accepts null and
		/// other yield instructions.
		/// </summary>
		public void StartCoroutine(IEnumerator e){ Time.Run(e); }
	}
	public class WaitForSeconds {
		internal float s;
		public WaitForSeconds(float seconds){ s = seconds; }
	}
	public static class Time {
		public static float time { get; private set; }
		internal static List<KeyValuePair<float, IEnumerator>> waits = new List<KeyValuePair<float, IEnumerator>>();
		internal static void Run(IEnumerator e){
			if(e.MoveNext()) waits.Add(new KeyValuePair<float, IEnumerator>(time + ((WaitForSeconds)e.Current).s, e));
		}
		public static void Pass(float seconds){
			float end = time + seconds;
			while(waits.Any(w => w.Key <= end)){
				KeyValuePair<float, IEnumerator> w = waits.OrderBy(x => x.Key).First();
				waits.Remove(w);
				time = w.Key;
				Run(w.Value);
			}
			time = end;
		}
	}
	public static class Random {
		static System.Random r = new System.Random();
		public static int Range(int min, int max){ return r.Next(min, max); }
	}
	public static class Mathf {
		public static int RoundToInt(float f){ return (int)System.Math.Round(f); }
		public static int Min(int a, int b){ return System.Math.Min(a, b); }
	}
	public static class PlayerPrefs {
		const string F = "PlayerPrefs.txt";
		static Dictionary<string, int> Load(){
			return File.Exists(F) ? File.ReadAllLines(F).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
		public static int GetInt(string key, int d){
			int v;
			return Load().TryGetValue(key, out v) ? v : d;
		}
		public static void SetInt(string key, int v){
			Dictionary<string, int> p = Load();
			p[key] = v;
			File.WriteAllLines(F, p.Select(e => e.Key + "=" + e.Value));
		}
		public static void DeleteAll(){ File.Delete(F); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
	public class Image : Component {
		float f = 1;
		public float fillAmount { get { return f; } set { f = System.Math.Clamp(value, 0f, 1f); } }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static System.Action<string> Build;
		/// <summary>
		/// The scene is replaced at once, unlike Unity, which loads it on the next frame.
		/// </summary>
		public static void LoadScene(string sceneName){
			foreach(GameObject g in Object.FindObjectsOfType(typeof(GameObject))) g.SendMessage("OnDestroy");
			Object.live.Clear();
			Time.waits.Clear();
			Build(sceneName);
			Object[] gs = Object.FindObjectsOfType(typeof(GameObject));
			foreach(GameObject g in gs) g.SendMessage("Awake");
			foreach(GameObject g in gs) g.SendMessage("Start");
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Show(string placementId){ System.Console.WriteLine("Ad: " + placementId); }
	}
}
