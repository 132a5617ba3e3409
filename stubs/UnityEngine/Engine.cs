// Stand-in for the Unity engine's player loop (not Unity): the frame loop in Unity's order, scene
// loading through the start's scene builder, coroutines, and the host-facing parts the start uses
// to step frames, feed input and read what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double frameTime = 1.0 / 60;
		// Set by the start: builds the named scene's objects, or returns false for an unknown name.
		public static Func<string, bool> sceneBuilder;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<Draw> draws = new List<Draw>();
		public static string openedURL;
		public static bool quit;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static string pendingLevel;
		internal static double time, fixedTime;
		internal static bool inFixedUpdate;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Replaces every object with the named scene and wakes its scripts.
		public static bool Load(string name)
		{
			var old = objects.ToList();
			objects.Clear();
			if (!sceneBuilder(name))
			{
				objects.AddRange(old);
				Debug.Log("Level '" + name + "' couldn't be loaded");
				Console.WriteLine("unknown level: " + name);
				return false;
			}
			old.ForEach(o => o.destroyed = true);
			coroutines.Clear();
			Physics.contacts.Clear();
			fixedTime = time;
			Application.loadedLevelName = name;
			foreach (var script in Scripts())
				Call(script, "Awake");
			return true;
		}

		public static void Frame()
		{
			LoadPending();
			Input.BeginFrame();
			Time.frameCount++;
			time += frameTime * Time.timeScale;
			foreach (var script in Scripts())
				Begin(script);
			inFixedUpdate = true;
			while (fixedTime + 1e-7 < time)
			{
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				fixedTime += Time.fixedDeltaTime;
			}
			inFixedUpdate = false;
			Each("Update");
			foreach (var c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.frame < Time.frameCount && time + 1e-7 >= c.until && !c.Advance())
					coroutines.Remove(c);
			}
			Each("LateUpdate");
			draws.Clear();
			Each("OnGUI");
			foreach (var obj in destroyed)
				Remove(obj);
			destroyed.Clear();
			LoadPending();
		}

		static void LoadPending()
		{
			var name = pendingLevel;
			pendingLevel = null;
			if (name != null)
				Load(name);
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			var go = obj as GameObject;
			if (go == null)
			{
				(obj as Component)?.gameObject.components.Remove((Component)obj);
				return;
			}
			objects.Remove(go);
			go.components.ForEach(c => c.destroyed = true);
			foreach (var child in go.transform.children.ToList())
				Remove(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// Start runs once, before a script's first FixedUpdate, Update or OnGUI.
		static void Begin(MonoBehaviour script)
		{
			if (script.started)
				return;
			script.started = true;
			Call(script, "Start");
		}

		static void Each(string method)
		{
			foreach (var script in Scripts())
			{
				if (script.destroyed || !script.gameObject.activeInHierarchy)
					continue;
				Begin(script);
				// Each OnGUI call begins with the GUI's matrix and colour reset, as in Unity.
				if (method == "OnGUI")
				{
					GUI.matrix = Matrix4x4.identity;
					GUI.color = Color.white;
				}
				Call(script, method);
			}
		}

		// Calls the named method, found as Unity finds it, on each script of an object; false if none has it.
		public static bool Send(GameObject target, string method, object argument = null)
		{
			bool found = false;
			foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
				found |= argument == null ? Call(script, method) : Call(script, method, argument);
			return found;
		}

		static bool Call(MonoBehaviour script, string name, params object[] arguments)
		{
			var key = (script.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null || method.GetParameters().Length != arguments.Length)
				return false;
			method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			return true;
		}
	}

	// One immediate-GUI call of the frame: what was drawn, where, and the angle its matrix turns by.
	public class Draw
	{
		public string what;
		public Rect rect;
		public float angle;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static int frameCount;
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : (float)Engine.frameTime * timeScale; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		// The level is built by the start at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}

		// Prints the address; nothing is opened.
		public static void OpenURL(string url)
		{
			Engine.openedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches and key releases given by the start last one frame; axes and buttons until changed.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static List<Touch> nextTouches = new List<Touch>(), frameTouches = new List<Touch>();
		static HashSet<KeyCode> nextKeysUp = new HashSet<KeyCode>(), frameKeysUp = new HashSet<KeyCode>();

		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static int touchCount { get { return frameTouches.Count; } }
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetKeyUp(KeyCode key) { return frameKeysUp.Contains(key); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetButton(string buttonName, bool down) { if (down) buttons.Add(buttonName); else buttons.Remove(buttonName); }
		public static void AddTouch(Touch touch) { nextTouches.Add(touch); }
		public static void ReleaseKey(KeyCode key) { nextKeysUp.Add(key); }

		internal static void BeginFrame()
		{
			frameTouches = nextTouches;
			nextTouches = new List<Touch>();
			frameKeysUp = nextKeysUp;
			nextKeysUp = new HashSet<KeyCode>();
		}
	}
}
