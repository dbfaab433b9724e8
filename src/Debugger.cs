/*
 * Logs each line to the console and shows the latest maxLines of them on a label, newest last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the last lines on a label and logs each.
/// </summary>
public class Debugger : MonoBehaviour
{
	public UILabel logLabel;
	public int maxLines = 10;
	private List<string> lines = new List<string>();

	static Debugger _instance;

	public static Debugger Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Debugger)) as Debugger;
			}
			return _instance;
		}
	}

	public void AddLog(string line)
	{
		Debug.Log(line);
		lines.Add(line);
		// With maxLines 10, adding an 11th line removes the oldest, so the label keeps ten.
		if (lines.Count > maxLines)
		{
			lines.RemoveAt(0);
		}
		logLabel.text = string.Join("\n", lines.ToArray());
	}
}
