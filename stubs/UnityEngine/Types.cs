// Stand-in for the Unity engine (namespace UnityEngine): transforms, maths, colours, input, time,
// saved preferences and the engine's settings objects, as far as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A translation-only hierarchy: a child's position is its parent's plus its own.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// localPosition is kept on reparenting, so the world position shifts, unlike
				// Unity, whose parent setter keeps the world position.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Adds to localPosition as given, unlike Unity's Translate, which by default moves along
		/// the object's rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>Equal when closer than the engine's small tolerance.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>Scaled by timeScale; 0 pauses game time.</summary>
		public static float deltaTime;
		public static float timeScale = 1;
		public static double time;
		public static int frameCount;
	}

	public enum KeyCode { A, D, Space, Return, Escape, KeypadEnter, LeftArrow, RightArrow, UpArrow, DownArrow, Keypad0, Keypad1, Keypad2, Keypad7, Keypad9 }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>Fed by the host: a key (by KeyCode name) or a named button is pressed for one frame, held or
	/// released; axes, tilt and a touch are set.</summary>
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>();
		static Dictionary<string, int> downFrame = new Dictionary<string, int>();
		static Dictionary<string, int> upFrame = new Dictionary<string, int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static int touchFrame = -1;
		public static Vector3 acceleration;

		static int Next { get { return Time.frameCount + 1; } }
		static bool At(Dictionary<string, int> frames, string name) { return frames.TryGetValue(name, out int f) && f == Time.frameCount; }

		public static void Press(string name) { downFrame[name] = Next; upFrame[name] = Next + 1; held.Remove(name); }
		public static void Hold(string name) { downFrame[name] = Next; held.Add(name); }
		public static void Release(string name) { upFrame[name] = Next; held.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void Tap() { touchFrame = Next; }

		public static bool GetButton(string name) { return held.Contains(name) || At(downFrame, name); }
		public static bool GetButtonDown(string name) { return At(downFrame, name); }
		public static bool GetButtonUp(string name) { return At(upFrame, name); }
		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return GetButtonUp(key.ToString()); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }
		public static int touchCount { get { return touchFrame == Time.frameCount ? 1 : 0; } }
		/// <summary>
		/// Ignores the index and always gives a touch that has just begun, unlike Unity, which
		/// fails for an index not below touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { phase = TouchPhase.Began }; }
	}

	/// <summary>Kept in a file (Open sets it), so values last from one start to the next.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (var line in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					values[line[1]] = line[0] == "i" ? int.Parse(line[2]) : line[0] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			// Writes the file on every change, unlike Unity, which keeps changes in memory until
			// PlayerPrefs.Save or a normal quit.
			Save();
		}

		static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public static class QualitySettings
	{
		static int level;
		public static int antiAliasing;
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// Only records the index, unlike Unity, which also applies that level's settings such as
		/// antiAliasing.
		/// </summary>
		public static void SetQualityLevel(int index) { level = index; }
	}

	/// <summary>The display mode is kept in PlayerPrefs, as the engine keeps it, so it lasts to the next start.</summary>
	public static class Screen
	{
		public static bool showCursor = true;
		public static int width = 1024, height = 576;

		public static bool fullScreen
		{
			get { return PlayerPrefs.GetInt("Screenmanager Is Fullscreen mode") == 1; }
			set { PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", value ? 1 : 0); }
		}

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	/// <summary>Prints to output (the console unless the host sets another writer).</summary>
	public static class Debug
	{
		public static TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine(message); }
		public static void LogError(object message) { output.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { output.WriteLine("Exception: " + exception); }
	}

	/// <summary>Keeps the text areas drawn this frame, so the host can show them.</summary>
	public static class GUI
	{
		public static List<string> texts = new List<string>();
		/// <summary>
		/// Returns the text unchanged, unlike Unity, which returns what the user has typed into the
		/// area.
		/// </summary>
		public static string TextArea(Rect position, string text) { texts.Add(text); return text; }
	}
}
