// Stand-in for the virtual touch controls kit (VCButtonBase): named on-screen buttons, pressed and
// released by the host's touches.
using System.Collections.Generic;
using UnityEngine;

public class VCButtonBase
{
	static Dictionary<string, VCButtonBase> buttons = new Dictionary<string, VCButtonBase>();
	int beganFrame = -1, endedFrame = -1;

	public bool Pressed { get; private set; }
	public bool PressBeganThisFrame { get { return beganFrame == Time.frameCount; } }
	public bool PressEndedThisFrame { get { return endedFrame == Time.frameCount; } }

	public static VCButtonBase GetInstance(string vcName)
	{
		if (!buttons.TryGetValue(vcName, out VCButtonBase button))
			buttons[vcName] = button = new VCButtonBase();
		return button;
	}

	/// <summary>The host's touch: down or up from the next frame.</summary>
	public void Touch(bool down)
	{
		Pressed = down;
		if (down)
			beganFrame = Time.frameCount + 1;
		else
			endedFrame = Time.frameCount + 1;
	}
}
