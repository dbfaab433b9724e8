/*
 * Toggles time between stopped and normal; any scale other than exactly 1 goes to 1.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	public void TogglePause() {
		if(Time.timeScale == 1) {
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}
	}
}
