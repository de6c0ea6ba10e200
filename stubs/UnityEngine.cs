// Stand-in for the Unity engine (its 4.x API), which can't run here: only the members that the
// scripts and the example host call, with Engine playing the player loop (frames, coroutines, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The stand-in's own runtime: the open scene's objects, its frames, coroutines and scene loads.
	/// </summary>
	public static class Engine {

		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> buildScene; // the host builds the scene of that name
		public static KeyCode? keyUp; // released by the host, seen in the next frame

		static List<string> scenes = new List<string>();
		static List<Routine> routines = new List<Routine>();
		static string next;
		static AsyncOperation nextAsync;
		static int frame, nextFrame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float waited;
		}

		// A prefab is kept out of the scene, so Find does not see it.
		public static GameObject Prefab(GameObject prefab){
			objects.Remove(prefab);
			return prefab;
		}

		// A fresh run: no objects, coroutines, loads or saved prefs, and time at its normal pace.
		public static void Reset(){
			foreach(GameObject o in objects.ToArray())
				Object.Destroy(o);
			routines.Clear();
			scenes.Clear();
			next = null;
			keyUp = null;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
		}

		public static List<MonoBehaviour> Scripts(){
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach(GameObject o in objects.ToArray())
				foreach(Component c in o.components.ToArray())
					if(c is MonoBehaviour)
						scripts.Add((MonoBehaviour)c);
			return scripts;
		}

		// The named method, private ones too, as Unity finds it.
		internal static MethodInfo Method(object target, string method){
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Calls the named method; false when the target has none.
		public static bool Call(object target, string method, params object[] args){
			MethodInfo m = Method(target, method);
			if(m != null)
				m.Invoke(target, args);
			return m != null;
		}

		// One frame of the given step: new scripts start, active ones update, coroutines go on.
		public static void Frame(float step){
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Routine[] waiting = routines.ToArray();

			List<MonoBehaviour> fresh = Scripts().FindAll(s => !s.started && s.gameObject.activeInHierarchy);
			foreach(MonoBehaviour s in fresh){
				s.started = true;
				Call(s, "Awake");
			}
			foreach(MonoBehaviour s in fresh)
				Call(s, "Start");
			foreach(MonoBehaviour s in Scripts())
				if(s.started && s.gameObject.activeInHierarchy)
					Call(s, "Update");

			foreach(Routine r in waiting){
				r.waited += Time.deltaTime;
				WaitForSeconds wait = r.steps.Current as WaitForSeconds;
				AsyncOperation load = r.steps.Current as AsyncOperation;
				if(!r.owner.gameObject)
					routines.Remove(r);
				else if((wait == null || r.waited >= wait.seconds) && (load == null || load.isDone)){
					r.waited = 0;
					if(!r.steps.MoveNext())
						routines.Remove(r);
				}
			}
			keyUp = null;
			LoadPending();
		}

		// Ends a frame or a press: the last LoadLevel takes effect, LoadLevelAsync's a frame later.
		public static void LoadPending(){
			if(next == null || frame < nextFrame)
				return;
			string scene = next;
			next = null;
			foreach(GameObject o in objects.ToArray())
				if(!o.transform.root.gameObject.kept)
					Object.Destroy(o);
			if(!scenes.Contains(scene))
				scenes.Add(scene);
			Application.loadedLevel = scenes.IndexOf(scene);
			if(nextAsync != null)
				nextAsync.isDone = true;
			buildScene(scene);
		}

		internal static void Load(string scene, AsyncOperation async){
			next = scene;
			nextAsync = async;
			nextFrame = async == null ? 0 : frame + 1;
		}

		internal static string SceneName(int index){
			return scenes[index];
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps){
			if(steps.MoveNext())
				routines.Add(new Routine { owner = owner, steps = steps });
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o){
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Unity clones the whole hierarchy and applies the rotation. This copy takes only the
		/// source's own components, as memberwise clones, and ignores both the children and the
		/// rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.localPosition = position;
			foreach(Component c in source.components)
				if(!(c is Transform))
					copy.components.Add(c.CopyTo(copy));
			return copy;
		}

		/// <summary>
		/// Destruction takes effect during the call here: the object leaves the scene list and
		/// OnDestroy runs at once. Unity defers destruction to the end of the current frame.
		/// </summary>
		public static void Destroy(Object o){
			if(!o)
				return;
			o.destroyed = true;
			Component component = o as Component;
			if(component != null){
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)o;
			Engine.objects.Remove(go);
			foreach(Component c in go.components.ToArray())
				Engine.Call(c, "OnDestroy");
			foreach(Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object target){
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		// Active when it and its parents are, and not destroyed.
		public bool activeInHierarchy {
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value){
			// Unity calls OnEnable or OnDisable when an object is switched on or off. This stub
			// only sets the flag.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}

		public void SendMessage(string methodName){
			bool received = false;
			foreach(Component c in components.ToArray())
				if(c is MonoBehaviour && Engine.Call(c, methodName))
					received = true;
			if(!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner){
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index){
			return children[index];
		}

		public Transform FindChild(string name){
			return children.Find(t => t.gameObject.name == name);
		}

		// Turns by the given degrees; about world axes the angles add up as they stand.
		public void Rotate(float x, float y, float z, Space relativeTo){
			localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// This stub returns nothing, whereas Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine){
			Engine.Run(this, routine);
		}

		public void StartCoroutine(string methodName){
			StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
		}

		public static void print(object message){
			Debug.Log(message);
		}
	}

	public class AudioSource : Component {
		public bool isPlaying;

		/// <summary>
		/// Play only sets isPlaying and no sound is made. No AudioSource starts by itself here,
		/// unlike Unity's default play-on-awake.
		/// </summary>
		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class GUITexture : Component {
		public Rect pixelInset;
	}

	public class ParticleEmitter : Component {
		public float minSize, maxSize;
	}

	public class Texture2D : Object {
	}

	public class AsyncOperation {
		public bool isDone;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public struct Vector2 {
		public float x, y;

		public static implicit operator Vector2(Vector3 v){
			return new Vector2 { x = v.x, y = v.y };
		}

		public static implicit operator Vector3(Vector2 v){
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// Kept for the run; a missing key reads 0 or "".
	public static class PlayerPrefs {
		public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0){
			object value;
			return saved.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value){
			saved[key] = value;
		}

		public static string GetString(string key){
			object value;
			return saved.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value){
			saved[key] = value;
		}

		/// <summary>
		/// Save does nothing here and the values last only for the run. Unity writes the prefs to
		/// disk.
		/// </summary>
		public static void Save(){
		}

		public static void DeleteAll(){
			saved.Clear();
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		public static int loadedLevel, targetFrameRate;
		/// <summary>
		/// The platform is fixed to Android here, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void LoadLevel(string name){
			Engine.Load(name, null);
		}

		public static void LoadLevel(int index){
			LoadLevel(Engine.SceneName(index));
		}

		public static AsyncOperation LoadLevelAsync(string name){
			AsyncOperation async = new AsyncOperation();
			Engine.Load(name, async);
			return async;
		}

		public static void OpenURL(string url){
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The top is left out.
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	public enum KeyCode { Escape }

	public enum Space { World }

	public static class Input {
		public static bool GetKeyUp(KeyCode key){
			return Engine.keyUp == key;
		}
	}

	// A phone's, unless the host sets it.
	public static class Screen {
		public static int width = 1280, height = 720;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
