// Stand-in for the Unity engine (namespace UnityEngine): the built-in components the game's scripts
// use. There is no renderer here: cameras, lights, materials and particles hold their values for the
// host to read. Animation plays clips of float curves and events; BoxCollider takes part in triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public enum LightRenderMode { Auto, ForcePixel, ForceVertex }

	public class Light : Behaviour
	{
		public LightRenderMode renderMode;
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(string name) { this.name = name; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float value) ? value : 0; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		/// <summary>Boxes are axis-aligned, sized by the object's own scale.</summary>
		internal bool Overlaps(BoxCollider other)
		{
			// Rotation is ignored and only the object's own localScale sizes the box, unlike
			// Unity, where a box turns with its object and takes its parents' scale as well.
			Vector3 a = transform.position + Scaled(center), b = other.transform.position + other.Scaled(other.center);
			Vector3 sa = Scaled(size), sb = other.Scaled(other.size);
			return Math.Abs(a.x - b.x) * 2 < sa.x + sb.x && Math.Abs(a.y - b.y) * 2 < sa.y + sb.y && Math.Abs(a.z - b.z) * 2 < sa.z + sb.z;
		}

		Vector3 Scaled(Vector3 v) { Vector3 s = transform.localScale; return new Vector3(v.x * s.x, v.y * s.y, v.z * s.z); }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Piecewise linear between its keys.</summary>
	public class AnimationCurve
	{
		internal Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		/// <summary>
		/// Keys are joined by straight lines, unlike Unity, which curves between keys by their
		/// tangents; curves made by Linear agree with Unity.
		/// </summary>
		public float Evaluate(float time)
		{
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>Float curves on a property or field of a component of the animated object, and events that
	/// send a method name to that object at their time.</summary>
	public class AnimationClip : Object
	{
		List<(Type type, string property, AnimationCurve curve)> curves = new List<(Type, string, AnimationCurve)>();
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		/// <summary>
		/// No relative path is taken, so curves reach only the animated object's own components,
		/// unlike Unity's SetCurve, which can also reach children.
		/// </summary>
		public void SetCurve(Type type, string propertyName, AnimationCurve curve) { curves.Add((type, propertyName, curve)); }
		public void AddEvent(AnimationEvent animationEvent) { events.Add(animationEvent); }

		public float length
		{
			get { return curves.Select(c => c.curve.keys.Last().time).Concat(events.Select(e => e.time)).DefaultIfEmpty(0).Max(); }
		}

		internal void Sample(GameObject target, float time)
		{
			foreach (var (type, property, curve) in curves)
			{
				object component = target.GetComponent(type);
				var member = type.GetProperty(property);
				if (member != null)
					member.SetValue(component, curve.Evaluate(time));
				else
					type.GetField(property).SetValue(component, curve.Evaluate(time));
			}
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip playing;
		float time, firedUpTo;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(clip);
		}

		public AnimationClip GetClip(string name) { return clips.FirstOrDefault(c => c.name == name); }
		public bool Play() { return Begin(clip); }
		public bool Play(string animation) { return Begin(GetClip(animation)); }

		bool Begin(AnimationClip toPlay)
		{
			if (toPlay == null)
				return false;
			playing = toPlay;
			time = 0;
			firedUpTo = -1;
			return true;
		}

		internal void Advance(float deltaTime)
		{
			if (playing == null)
				return;
			AnimationClip current = playing;
			time = Math.Min(time + deltaTime, current.length);
			current.Sample(gameObject, time);
			foreach (var animationEvent in current.events.Where(e => e.time > firedUpTo && e.time <= time).ToArray())
				gameObject.SendMessage(animationEvent.functionName);
			if (playing != current)
				return;
			firedUpTo = time;
			if (time >= current.length)
				playing = null;
		}
	}
}
