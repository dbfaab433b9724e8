using UnityEngine;

public class StartRunButton : MonoBehaviour 
{
	/// <summary>
	/// Space or Return starts the game on any frame this component updates.
	/// </summary>
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
			StartRun ();
	}
	
	void StartRun ()
	{
		GameManager.Instance.StartGame ();
	}
}
