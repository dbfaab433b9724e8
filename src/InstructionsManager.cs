using UnityEngine;

/// <summary>
/// Shows the instructions before a run; the StartRunButton on the panel starts it, and the HUD switches
/// the panel off when the run starts.
/// </summary>
public class InstructionsManager : MonoBehaviour
{
	public GameObject instructionsPanel;

	static InstructionsManager _instance;

	public static InstructionsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(InstructionsManager)) as InstructionsManager;
			}
			return _instance;
		}
	}

	public void ShowTutorial()
	{
		instructionsPanel.SetActive(true);
	}
}
