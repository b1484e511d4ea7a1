// The host's part of the Unity engine stand-in, outside Unity's API: scenes registered by name, prefabs,
// frames of a given step, the player's input, and a reset for the next test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Coroutine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float until;
			public int frame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		internal static bool loading;
		internal static string nextScene, click;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> gui = new List<string>();
		public static string scene;
		public static bool quit;
		internal static int frameCount;

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		// An object outside the scene: no callbacks, not found by Find, only copied by Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			objects.Remove(go);
			return go;
		}

		// Destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes every script.
		public static void Load(string name)
		{
			foreach(GameObject go in objects.ToArray())
			{
				if(!Root(go).kept) Remove(go);
			}
			scene = name;
			loading = true;
			scenes[name]();
			loading = false;
			foreach(GameObject go in objects.ToArray()) AwakeAll(go);
		}

		public static void Frame(float step)
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			// Scripts() wakes and starts every script before the frame's first callback.
			Scripts();
			Triggers();
			foreach(MonoBehaviour mb in Scripts()) Call(mb, "Update", null);
			foreach(Coroutine co in coroutines.ToArray())
			{
				// A coroutine whose object is inactive waits here and goes on once the object is
				// active again, where Unity stops it for good.
				if(co.owner.destroyed) coroutines.Remove(co);
				else if(co.frame != frameCount && Time.time >= co.until && co.owner.gameObject.activeInHierarchy) Step(co);
			}
			foreach(Invocation inv in invokes.ToArray())
			{
				if(Time.time < inv.due) continue;
				invokes.Remove(inv);
				if(!inv.owner.destroyed) Call(inv.owner, inv.method, null);
			}
			gui.Clear();
			// OnGUI runs once a frame, seeing the button named by Host.Click; Unity calls it
			// several times a frame, once per event.
			foreach(MonoBehaviour mb in Scripts()) Call(mb, "OnGUI", null);
			foreach(GameObject go in destroyQueue.ToArray()) Remove(go);
			destroyQueue.Clear();
			Input.down = Input.up = false;
			Input.key = KeyCode.None;
			click = null;
			if(nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				Load(name);
			}
		}

		public static void Press(Vector3 point)
		{
			Input.mousePosition = point;
			Input.down = true;
		}

		public static void Release(Vector3 point)
		{
			Input.mousePosition = point;
			Input.up = true;
		}

		public static void Key(KeyCode code)
		{
			Input.key = code;
		}

		public static void Click(string button)
		{
			click = button;
		}

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			touching.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Random.seed = 0;
			nextScene = click = null;
			quit = false;
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach(Component c in go.components.ToArray()) Awake(c);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb == null || mb.awoken || loading || c.gameObject.prefab || !c.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		// Awake, then Start just before the script's first callback.
		static bool Ready(MonoBehaviour mb)
		{
			if(mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) return false;
			Awake(mb);
			if(!mb.started)
			{
				mb.started = true;
				Call(mb, "Start", null);
			}
			return true;
		}

		// Calls the method by name, private ones too, with the value if it takes one; an exception is logged.
		internal static object Call(Component c, string name, object value)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo method;
			if(!methods.TryGetValue(key, out method))
			{
				method = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			if(method == null) return null;
			try
			{
				return method.Invoke(c, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch(TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static void Step(Coroutine co)
		{
			co.frame = frameCount;
			while(co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch(Exception e)
				{
					Console.WriteLine(e.GetType().Name + ": " + e.Message);
					more = false;
				}
				if(!more)
				{
					co.stack.Pop();
					continue;
				}
				if(top.Current is IEnumerator)
				{
					co.stack.Push((IEnumerator)top.Current);
					continue;
				}
				WaitForSeconds wait = top.Current as WaitForSeconds;
				co.until = wait == null ? 0 : Time.time + wait.seconds;
				return;
			}
			coroutines.Remove(co);
		}

		// When a trigger box starts to overlap another box, both objects' scripts hear of it.
		static void Triggers()
		{
			List<BoxCollider> boxes = Boxes();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			// Only BoxColliders take part and only entering is reported: unlike Unity, there is no
			// OnTriggerStay or OnTriggerExit, and neither object needs a Rigidbody.
			foreach(BoxCollider a in boxes)
			{
				if(!a.isTrigger) continue;
				foreach(BoxCollider b in boxes)
				{
					if(a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if(touching.Contains((a, b))) continue;
					Tell(a.gameObject, b);
					if(!b.isTrigger) Tell(b.gameObject, a);
				}
			}
			touching = now;
		}

		static void Tell(GameObject go, Collider other)
		{
			foreach(Component c in go.components.ToArray())
			{
				if(c is MonoBehaviour && Ready((MonoBehaviour)c)) Call(c, "OnTriggerEnter", other);
			}
		}

		internal static List<BoxCollider> Boxes()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach(GameObject go in objects)
			{
				if(!go.activeInHierarchy) continue;
				foreach(Component c in go.components)
				{
					if(c is BoxCollider) boxes.Add((BoxCollider)c);
				}
			}
			return boxes;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach(GameObject go in objects.ToArray())
			{
				foreach(Component c in go.components.ToArray())
				{
					if(c is MonoBehaviour && Ready((MonoBehaviour)c)) scripts.Add((MonoBehaviour)c);
				}
			}
			return scripts;
		}

		static GameObject Root(GameObject go)
		{
			return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
		}

		// Removes the object and its children, calling OnDestroy on the scripts that woke.
		static void Remove(GameObject go)
		{
			if(go.gone) return;
			go.gone = true;
			objects.Remove(go);
			foreach(GameObject child in objects.FindAll(o => o.transform.parent == go.transform)) Remove(child);
			foreach(Component c in go.components)
			{
				if(c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null);
			}
		}
	}
}
