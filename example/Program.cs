// The engine's part for a person at a terminal: builds the scene, then reads one command a line and
// runs a frame of 1/60 s after each (see README.md for the commands).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		int at = Array.IndexOf(args, "--prefs");
		if (at >= 0 && at + 1 < args.Length)
			prefs = args[at + 1];
		var scene = new Scene(args.Contains("--steam"), args.Contains("--demo"), args.Contains("--touch"), args.Contains("--tilt"), prefs);
		Console.WriteLine("Type a command a line ('look' shows the screen, 'quit' ends).");
		Engine.Step();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null && Run(scene, line)) { }
	}

	/// <summary>Applies one command and runs its frames; false ends the loop.</summary>
	public static bool Run(Scene scene, string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string name = words.Length > 1 ? words[1].Trim() : "";
		if (Enum.TryParse(name, true, out KeyCode key) && !name.All(char.IsDigit))
			name = key.ToString();
		switch (words[0])
		{
			case "press": Input.Press(name); break;
			case "hold": Input.Hold(name); break;
			case "release": Input.Release(name); break;
			case "axis": Input.SetAxis(name.Split(' ')[0], float.Parse(name.Split(' ')[1], CultureInfo.InvariantCulture)); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(name, CultureInfo.InvariantCulture), 0, 0); break;
			case "tap": Input.Tap(); break;
			case "touch": VCButtonBase.GetInstance(name).Touch(true); break;
			case "untouch": VCButtonBase.GetInstance(name).Touch(false); break;
			case "click":
				GameObject button = GameObject.Find(name);
				if (button && Visible(button.transform))
					button.SendMessage("OnClick");
				else
					Console.WriteLine("no button " + name);
				break;
			case "wait":
				for (int frame = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * 60); frame > 0 && !Engine.quitRequested; frame--)
					Engine.Step();
				return true;
			case "look": Console.Write(scene.Look()); break;
			case "quit": return false;
			case "": break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
		Engine.Step();
		return true;
	}

	/// <summary>The UI kit acts only on what is seen: the button's widget and the panels above it have alpha above 0.</summary>
	static bool Visible(Transform button)
	{
		for (Transform at = button; at != null; at = at.parent)
		{
			UIRect rect = at == button ? at.GetComponent<UIRect>() : at.GetComponent<UIPanel>();
			if (rect != null && rect.alpha <= 0)
				return false;
		}
		return true;
	}
}
