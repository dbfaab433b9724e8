/*
 * Sets the text of the game-over message label, reached through the Instance found on first use
 * and then cached.
 */
using UnityEngine;

public class DemoGameOverMessage : MonoBehaviour
{
	public UILabel messageLabel;

	static DemoGameOverMessage _instance;

	public static DemoGameOverMessage Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DemoGameOverMessage)) as DemoGameOverMessage;
			}
			return _instance;
		}
	}

	public void SetGameOverMessage(string message)
	{
		messageLabel.text = message;
	}
}
