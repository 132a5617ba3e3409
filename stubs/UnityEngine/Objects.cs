// Stand-in for the Unity engine's objects and components (not Unity): only the members the game's
// scripts and the start call. Unity 4 names: active, SetActiveRecursively, rigidbody, audio, hingeJoint.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// The object goes at the end of the frame, as in Unity.
		public static void Destroy(Object obj) { Engine.destroyed.Add(obj); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		// Only active objects are found.
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

		public void SendMessage(string methodName)
		{
			if (!Engine.Send(this, methodName))
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		/// <summary>
		/// Awake is not called here, while Unity calls it at once for an active object. In this
		/// stub only Engine.Load wakes scripts.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public HingeJoint hingeJoint { get { return gameObject.hingeJoint; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Vector3 euler;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// The position is stored as given. Moving a parent does not move its children here, unlike
		/// Unity, where a child's position follows its parent.
		/// </summary>
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 eulerAngles { get { return euler; } set { euler = new Vector3(value.x, value.y, Mathf.Repeat(value.z, 360)); } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		// Turns a direction by the rotation about z.
		public Vector3 TransformDirection(Vector3 direction)
		{
			double a = euler.z * Mathf.Deg2Rad;
			return new Vector3((float)(direction.x * Math.Cos(a) - direction.y * Math.Sin(a)),
				(float)(direction.x * Math.Sin(a) + direction.y * Math.Cos(a)), direction.z);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the routine to its first yield at once; the engine resumes it each frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Advance())
				Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;

		// Runs to the next yield; a WaitForSeconds waits in scaled time, anything else one frame.
		internal bool Advance()
		{
			if (!routine.MoveNext())
				return false;
			frame = Time.frameCount;
			// A yielded Coroutine waits only one frame here, while Unity waits for that coroutine
			// to finish.
			until = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
