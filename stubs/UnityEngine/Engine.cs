// Stand-in for the Unity engine: the scene and the frame loop. The host registers a builder for
// each scene index and the resources scripts load, sets each frame's input, runs frames and reads
// what OnGUI drew.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		// This frame's input.
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static readonly List<KeyCode> keysUp = new List<KeyCode>();
		public static readonly List<char> typed = new List<char>();

		// What OnGUI drew in the last frame, the exceptions scripts threw, and where scene loads
		// and opened addresses are printed.
		public static readonly List<string> drawn = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static TextWriter Out = Console.Out;

		public static IDictionary<string, object> prefs { get { return PlayerPrefs.values; } }

		internal static bool lastMouseButton;
		internal static int? pendingLevel;
		static List<GameObject> objects = new List<GameObject>();
		static List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Takes a template out of the scene, for Resources.Load and Instantiate.
		public static void AddResource(string name, GameObject template)
		{
			Forget(template);
			resources[name] = template;
		}

		// Replaces the scene with the one built for this index, then wakes its behaviours.
		public static void LoadLevel(int index)
		{
			Action build;
			if (!scenes.TryGetValue(index, out build))
				throw new ArgumentException("no scene is built for level " + index);
			foreach (GameObject go in objects)
				Doom(go);
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			drawn.Clear();
			pendingLevel = null;
			Application.loadedLevel = index;
			Out.WriteLine("load level " + index);
			build();
			WakeUp();
			foreach (AudioSource source in (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)))
				if (source.playOnAwake && source.enabled)
					source.Play();
			Flush();
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			WakeUp();
			foreach (MonoBehaviour b in Behaviours())
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			Broadcast("Update", null);
			// Unity runs FixedUpdate on its own fixed step, before Update and possibly several
			// times or not at all in a frame; here it runs exactly once per frame, after Update.
			Broadcast("FixedUpdate", null);
			Triggers();
			foreach (GameObject go in Scene().ToArray())
				if (go.active)
					foreach (Component c in go.components)
					{
						if (c is Animation animation && animation.enabled)
							animation.Advance(Time.deltaTime);
						if (c is AudioSource source)
							source.Advance(Time.deltaTime);
						if (c is ParticleEmitter emitter)
							emitter.Advance(Time.deltaTime);
					}
			// Unlike Unity, no Layout event comes before these OnGUI calls or before the repaint.
			foreach (char character in typed)
			{
				Event.current = new Event { type = EventType.KeyDown, character = character };
				Broadcast("OnGUI", null);
			}
			drawn.Clear();
			Event.current = new Event { type = EventType.Repaint };
			Broadcast("OnGUI", null);
			Flush();
			lastMouseButton = mouseButton;
			keysUp.Clear();
			typed.Clear();
			if (pendingLevel != null)
			{
				int next = pendingLevel.Value;
				pendingLevel = null;
				LoadLevel(next);
			}
		}

		// Going to the background silences every source, as a phone does; scripts restart
		// what they want when the game comes back.
		public static void ApplicationPause(bool pause)
		{
			if (pause)
				foreach (AudioSource source in (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)))
					source.Stop();
			Broadcast("OnApplicationPause", pause);
		}

		internal static List<GameObject> Scene() { return objects; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Destroy(Object obj) { doomed.Add(obj); }

		internal static void Send(GameObject go, string message, object argument)
		{
			if (go.Alive && go.active)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && Runs(b))
						Call(b, message, argument);
		}

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(original, map);
			root.name += "(Clone)";
			foreach (object copy in map.Values)
				if (copy is Component c)
					Remap(c, map);
			foreach (object copy in map.Values)
				if (copy is MonoBehaviour b && b.gameObject.active)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
			return root;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name, true) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			objects.Add(copy);
			foreach (Component c in source.components)
			{
				var component = (Component)c.Copy();
				component.gameObject = copy;
				copy.components.Add(component);
				map[c] = component;
			}
			copy.transform = (Transform)map[source.transform];
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.Attach(copy.transform);
			return copy;
		}

		// Points the copy's references into the copied tree at the copies.
		static void Remap(Component c, Dictionary<object, object> map)
		{
			// Only fields that hold an Object or an Object[] are remapped; Unity also remaps
			// references inside serialized lists, which this loop leaves as they are.
			for (Type t = c.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = field.GetValue(c);
					if (value == null)
						continue;
					object mapped;
					if (value is Object && map.TryGetValue(value, out mapped))
						field.SetValue(c, mapped);
					else if (value is Object[] array)
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] is object element && map.TryGetValue(element, out mapped))
								copy[i] = (Object)mapped;
						field.SetValue(c, copy);
					}
				}
		}

		static void WakeUp()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && b.Alive && b.gameObject.active)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
		}

		static List<MonoBehaviour> Behaviours()
		{
			var found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.active)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b)
							found.Add(b);
			return found;
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && b.Alive && b.gameObject.active; }

		static void Broadcast(string message, object argument)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Runs(b))
					Call(b, message, argument);
		}

		// Messages are found by name, private ones included; an exception is logged and the frame
		// goes on, as in Unity.
		static void Call(MonoBehaviour b, string message, object argument)
		{
			MethodInfo method;
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Each trigger box that overlaps another collider sends Enter on the first frame, Stay on
		// the next ones and Exit once they part, to both sides.
		static void Triggers()
		{
			List<Collider> colliders = Physics.Colliders();
			var now = new HashSet<(Collider, Collider)>(new PairComparer());
			// Overlap is tested on bounds alone; Unity also needs a Rigidbody on one of the two
			// colliders before it sends trigger messages.
			foreach (Collider trigger in colliders)
			{
				if (!trigger.isTrigger)
					continue;
				Bounds box = trigger.bounds;
				foreach (Collider other in colliders)
					if (!ReferenceEquals(other, trigger) && !now.Contains((other, trigger)) && box.Overlaps(other.bounds))
						now.Add((trigger, other));
			}
			foreach ((Collider, Collider) pair in now)
				Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair) && pair.Item1.Alive && pair.Item2.Alive)
					Touch(pair, "OnTriggerExit");
			touching = now;
		}

		static void Touch((Collider, Collider) pair, string message)
		{
			Send(pair.Item1.gameObject, message, pair.Item2);
			Send(pair.Item2.gameObject, message, pair.Item1);
		}

		class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) a, (Collider, Collider) b)
			{
				return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
			}

			public int GetHashCode((Collider, Collider) pair) { return pair.Item1.GetHashCode() * 31 + pair.Item2.GetHashCode(); }
		}

		static void Flush()
		{
			// Nothing here sends OnDestroy or OnDisable, which Unity calls on behaviours it
			// destroys; the same holds for the scene that LoadLevel clears.
			foreach (Object obj in doomed.ToArray())
			{
				if (obj is GameObject go)
				{
					if (!ReferenceEquals(go.transform.parent, null))
						go.transform.parent.children.Remove(go.transform);
					Forget(go);
					Doom(go);
				}
				else if (obj is Component c)
				{
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else
					obj.destroyed = true;
			}
			doomed.Clear();
		}

		static void Forget(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Forget(child.gameObject);
		}

		static void Doom(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				Doom(child.gameObject);
		}
	}
}
