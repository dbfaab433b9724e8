// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here. It is a small engine of
// its own: objects, components and MonoBehaviours with their messages sent in the engine's order,
// coroutines, Invoke, SendMessage, box triggers, Instantiate, and a frame step (Engine.Step) for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Only a null reference is false here, while Unity also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		/// <summary>The first component of the type on an active object, as the engine finds it.</summary>
		public static Object FindObjectOfType(Type type)
		{
			return Engine.components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
		}

		/// <summary>Clones a GameObject (or a component's object) with its children and components; references
		/// inside the clone that pointed at the original's parts point at the clone's parts.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour behaviour)
					behaviour.Remap(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var behaviour in copy.Behaviours())
				behaviour.Refresh();
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The clone keeps the source's name, unlike Unity, which adds "(Clone)" to it.
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			map[source.transform] = copy.transform;
			foreach (var component in source.components.Where(c => !(c is Transform)))
				map[component] = copy.Attach(component.Clone());
			foreach (var child in source.transform.children.ToArray())
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Every field is copied, public or private, and lists and other references are shared with
		/// the original, unlike Unity, which copies only serialized fields and gives the rest their
		/// initial values.
		/// </summary>
		internal Object CloneObject() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			// Matches a name exactly, unlike Unity, which also takes a path with '/' through the
			// hierarchy.
			var found = Engine.components.FirstOrDefault(c => c is Transform && c.name == name && c.gameObject.activeInHierarchy);
			return found ? found.gameObject : null;
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			if (component is MonoBehaviour behaviour)
				behaviour.Refresh();
			return component;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		internal IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
				yield return behaviour;
			foreach (var child in transform.children.ToArray())
				foreach (var behaviour in child.gameObject.Behaviours())
					yield return behaviour;
		}

		/// <summary>Awake and OnEnable run for what wakes, OnDisable for what sleeps; a sleeping object's
		/// coroutines stop.</summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			foreach (var behaviour in Behaviours())
				behaviour.Refresh();
		}

		/// <summary>Calls the method on every MonoBehaviour of the object; logs an error where none has it.</summary>
		public void SendMessage(string methodName)
		{
			if (!Engine.SendToAll(this, methodName))
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void SampleAnimation(AnimationClip clip, float time) { clip.Sample(this, time); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		internal virtual Component Clone() { return (Component)CloneObject(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; (this as MonoBehaviour)?.Refresh(); }
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal bool stopped;
		internal int lastFrame;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;
		List<Coroutine> coroutines = new List<Coroutine>();
		List<(string method, double due, float rate)> invokes = new List<(string, double, float)>();

		internal override Component Clone()
		{
			var copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.isOn = copy.started = false;
			copy.coroutines = new List<Coroutine>();
			copy.invokes = new List<(string, double, float)>();
			return copy;
		}

		/// <summary>Points the clone's fields at the clone's parts.</summary>
		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(this);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						field.SetValue(this, mapped);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out Object element))
								copy[i] = element;
						field.SetValue(this, copy);
					}
				}
		}

		internal void Refresh()
		{
			bool live = gameObject.activeInHierarchy;
			if (live && !awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			bool on = live && enabled;
			if (on == isOn)
				return;
			isOn = on;
			if (on)
				Engine.Call(this, "OnEnable");
			else
			{
				Engine.Call(this, "OnDisable");
				if (!live)
					StopAllCoroutines();
			}
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var method = Engine.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine { routine = (IEnumerator)method.Invoke(this, null), name = methodName };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		void Advance(Coroutine coroutine)
		{
			coroutine.lastFrame = Time.frameCount;
			bool more = false;
			try { more = coroutine.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			// Any yielded value other than WaitForSeconds resumes the coroutine next frame, unlike
			// Unity, which waits for a yielded Coroutine to finish.
			if (!more)
				coroutine.stopped = true;
			else
				coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds - 1e-5 : 0;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var coroutine in coroutines.Where(c => c.name == methodName))
				coroutine.stopped = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var coroutine in coroutines)
				coroutine.stopped = true;
		}

		public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time - 1e-5, -1)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time - 1e-5, repeatRate)); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		/// <summary>Resumes the coroutines due this frame and calls the invokes due.</summary>
		internal void RunTimers()
		{
			foreach (var coroutine in coroutines.ToArray())
				if (!coroutine.stopped && coroutine.lastFrame < Time.frameCount && Time.time >= coroutine.resumeAt)
					Advance(coroutine);
			coroutines.RemoveAll(c => c.stopped);
			foreach (var invoke in invokes.ToArray())
				if (invoke.due <= Time.time && invokes.Remove(invoke))
				{
					if (invoke.rate >= 0)
						invokes.Add((invoke.method, invoke.due + invoke.rate, invoke.rate));
					if (!Engine.Call(this, invoke.method))
						Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + invoke.method + " couldn't be called.");
				}
		}
	}

	/// <summary>The host's side of the engine: a frame step in the engine's order.</summary>
	public static class Engine
	{
		internal static List<Component> components = new List<Component>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool quitRequested;

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>Calls a method by name on any visibility; false where the target has none.</summary>
		internal static bool Call(object target, string name, params object[] args)
		{
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method == null || method.GetParameters().Length != args.Length)
				return false;
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static bool SendToAll(GameObject target, string message, params object[] args)
		{
			bool received = false;
			foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
				received |= Call(behaviour, message, args);
			return received;
		}

		/// <summary>One frame: Start for new behaviours, Update, coroutines and invokes due, triggers,
		/// LateUpdate, animations, OnGUI.</summary>
		public static void Step(float seconds = 1f / 60)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// Each phase checks at call time, so what sleeps or wakes mid-frame is honoured; what is made
			// this frame has not started and waits for the next.
			MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
			foreach (var behaviour in behaviours)
				if (behaviour.isOn && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (var behaviour in behaviours)
				if (behaviour.isOn && behaviour.started)
					Call(behaviour, "Update");
			foreach (var behaviour in behaviours)
				behaviour.RunTimers();
			// Triggers come after Update here, while Unity sends OnTriggerEnter from its physics
			// step before Update.
			Triggers();
			foreach (var behaviour in behaviours)
				if (behaviour.isOn && behaviour.started)
					Call(behaviour, "LateUpdate");
			// Animations advance after LateUpdate here, while Unity samples them before
			// LateUpdate.
			foreach (var animation in components.OfType<Animation>().Where(a => a.enabled && a.gameObject.activeInHierarchy).ToArray())
				animation.Advance(Time.deltaTime);
			GUI.texts.Clear();
			foreach (var behaviour in behaviours)
				if (behaviour.isOn && behaviour.started)
					Call(behaviour, "OnGUI");
		}

		/// <summary>When two active boxes begin to overlap, both objects get OnTriggerEnter(the other).</summary>
		static void Triggers()
		{
			// Any two enabled boxes trigger, unlike Unity, which needs a Rigidbody on one and a
			// trigger collider; only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit.
			var boxes = components.OfType<BoxCollider>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var entered = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (boxes[i].Overlaps(boxes[j]))
					{
						now.Add((boxes[i], boxes[j]));
						if (!touching.Contains((boxes[i], boxes[j])))
							entered.Add((boxes[i], boxes[j]));
					}
			touching = now;
			foreach (var (a, b) in entered)
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					SendToAll(a.gameObject, "OnTriggerEnter", b);
					if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
						SendToAll(b.gameObject, "OnTriggerEnter", a);
				}
		}
	}
}
