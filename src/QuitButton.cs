using UnityEngine;

public class QuitButton : MonoBehaviour 
{
	//Buttons need "Confirm Selection" called by button or key press to activate
	public void ConfirmSelection()
	{ 
		// Application.Quit has no effect in the editor.
		Application.Quit ();
	}
}
