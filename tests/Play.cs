// Test helper: a fresh process's state, the example's scene, input typed as a player types it, and an
// autopilot that steers with the arrow keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	static List<(FieldInfo field, object value)> initial = new[] { typeof(GameManager), typeof(Engine) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

	public Scene scene;
	public StringWriter log = new StringWriter();
	public string prefs;

	public Play(bool steam = false, bool demo = false, bool touch = false, bool tilt = false, string prefs = null)
	{
		foreach (var (field, value) in initial)
			field.SetValue(null, value is ICollection c && c.Count == 0 ? Activator.CreateInstance(value.GetType()) : value);
		Debug.output = log;
		this.prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		scene = new Scene(steam, demo, touch, tilt, this.prefs);
		Engine.Step();
	}

	/// <summary>Typed commands, as the example takes them.</summary>
	public Play Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(scene, command);
		return this;
	}

	public string Look() { return scene.Look(); }
	public Transform Cube { get { return scene.cube.transform; } }

	public void Dispose()
	{
		Assert.DoesNotContain("Error", log.ToString());
		Assert.DoesNotContain("Exception", log.ToString());
	}

	/// <summary>From the title: Play, then frames until the tutorial's first step or the instructions.</summary>
	public Play StartPlay() { return Do("press Return", "wait 3"); }

	public static VelociboxPlane PlaneAt(Vector3 p)
	{
		return p.y <= -199 ? VelociboxPlane.ground : p.y >= 199 ? VelociboxPlane.ceiling : p.x <= -199 ? VelociboxPlane.left : VelociboxPlane.right;
	}

	static float Lateral(VelociboxPlane plane, Vector3 p)
	{
		return plane == VelociboxPlane.ground ? p.x : plane == VelociboxPlane.ceiling ? -p.x : plane == VelociboxPlane.left ? -p.y : p.y;
	}

	/// <summary>Riding off a plane's left (-1) or right edge: ground, left wall, ceiling, right wall round.</summary>
	static readonly VelociboxPlane[] Round = { VelociboxPlane.ground, VelociboxPlane.left, VelociboxPlane.ceiling, VelociboxPlane.right };
	public static VelociboxPlane Next(VelociboxPlane plane, int side) { return Round[(Array.IndexOf(Round, plane) + 4 - side) % 4]; }

	int held;

	void Hold(int side)
	{
		if (side == held)
			return;
		if (held != 0)
			Input.Release(held < 0 ? "LeftArrow" : "RightArrow");
		if (side != 0)
			Input.Hold(side < 0 ? "LeftArrow" : "RightArrow");
		held = side;
	}

	/// <summary>One frame of steering toward a point on a plane.</summary>
	void Steer(Vector3 target)
	{
		VelociboxPlane want = PlaneAt(target), now = GameManager.currentPlane;
		if (Next(Next(now, 1), 1) == want)
		{
			Hold(0);
			Input.Press("UpArrow");
		}
		else if (now != want)
			Hold(Next(now, -1) == want ? -1 : 1);
		else
		{
			float difference = Lateral(want, target) - Lateral(now, Cube.position);
			Hold(Math.Abs(difference) < 15 ? 0 : Math.Sign(difference));
		}
		Engine.Step();
	}

	/// <summary>Steers to the nearest object of the tag ahead until it's taken (or hit, for a block: the run
	/// ends and it goes), trying the next where one passes; false where none was reached in time. A target
	/// whose z jumps ahead was taken and brought back by the pool within the frame.</summary>
	public bool Reach(string tag = "PickUp", int frames = 1500)
	{
		BoxCollider target = null;
		float z = 0;
		for (int frame = 0; frame < frames; frame++)
		{
			if (target != null && (!target.gameObject.activeSelf || target.transform.position.z > z + 100 || (tag != "PickUp" && !target.gameObject.activeInHierarchy)))
			{
				Hold(0);
				return true;
			}
			if (target == null || !target.gameObject.activeInHierarchy || target.transform.position.z < -100)
				target = UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>().Where(b => b.tag == tag && b.transform.position.z > 0)
					.OrderBy(b => b.transform.position.z).FirstOrDefault();
			if (target != null)
			{
				z = target.transform.position.z;
				Steer(target.transform.position);
			}
			else
				Engine.Step();
		}
		Hold(0);
		return false;
	}

	public void LevelUp(int level)
	{
		while (GameManager.multiplier < level)
			Assert.True(Reach() || GameManager.multiplier >= level, "no pickup reached");
	}

	public void Collect(int count)
	{
		for (int i = 0; i < count; i++)
			Assert.True(Reach(), "pickup " + (i + 1) + " of " + count + " missed");
	}
}
