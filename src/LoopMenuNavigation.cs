/*
 * Drives a vertical menu whose entries are the selections transforms, showing only the highlighted
 * entry's name in a label. A coroutine polls the keyboard, buttons and gamepad axes each frame,
 * moves selectionID down or up, and on confirm sends ConfirmSelection to the chosen transform.
 * Listening starts in Start when flagged, or when one of four managers' ActivateNavigationMenu
 * events names this object's navigationMenu. StopListenForInputs ends it and restores the starting
 * entry 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;
public class LoopMenuNavigation : MonoBehaviour {
	public NavigationMenu navigationMenu;
	/// <summary>
	/// The shown entry is selectionID modulo selections.Length, so a large start leaves room for
	/// many up presses before the value turns negative; with 3 entries, 1000 % 3 = 1, and one up
	/// press gives 999 % 3 = 0.
	/// </summary>
	public int selectionID = 1000; 
	public bool listenForInputsOnStart;
	public Animation selectionBoxAnimation;
	public Transform[] selections;
	public UILabel selectionLabel;
	private int initSelectionID;
	/// <summary>
	/// Activated when listening starts and deactivated on confirm.
	/// </summary>
	public GameObject ancillaryListener;

	void OnEnable() {
		SubscribeToEvents();
	}
	void OnDisable() {
		UnsubscribeToEvents();
	}
	void OnDestroy() {
		UnsubscribeToEvents();
	}
	private void SubscribeToEvents() {
		MainTitleManager.ActivateNavigationMenu += StartListenForInputs;
		GameOverManager.ActivateNavigationMenu += StartListenForInputs;
		SettingsManager.ActivateNavigationMenu += StartListenForInputs;
		CreditsManager.ActivateNavigationMenu += StartListenForInputs;
	}
	private void UnsubscribeToEvents() {
		MainTitleManager.ActivateNavigationMenu -= StartListenForInputs;
		GameOverManager.ActivateNavigationMenu -= StartListenForInputs;
		SettingsManager.ActivateNavigationMenu -= StartListenForInputs;
		CreditsManager.ActivateNavigationMenu -= StartListenForInputs;
	}
	
	void Start () {
		// Captured before any input so ResetSelection can return to this entry.
		initSelectionID = selectionID;
		if(listenForInputsOnStart) {
			StartCoroutine("ListenForInputs");
		}
	}
	void StartListenForInputs(NavigationMenu _navigationMenu) {
		if(navigationMenu == _navigationMenu) {
			StartCoroutine("ListenForInputs");
		}
	}
	public void StopListenForInputs() {
		StopCoroutine("ListenForInputs");
		Invoke("ResetSelection", 0.4f);
	}
	private void ResetSelection() {
		selectionID = initSelectionID;
		int selection = selectionID%selections.Length;
		selectionLabel.text = selections[selection].name.ToUpper();
	}
	public IEnumerator ListenForInputs() {
		if(ancillaryListener) {
			ancillaryListener.SetActive(true);
		}
		
		while(true) {
			// The axis values are tested every frame rather than as press events, so while one
			// reads beyond 0.1 in either direction it steps the selection on that frame.
			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetButtonDown("Alternate Flip") || GamePadAnalogToDigital.verticalAxisInputValue < -0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue < -0.1f) {
				selectionID++;
				MasterAudio.PlaySoundAndForget("NavigationDown");
			}
			// A down and an up input in the same frame cancel out.
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("Flip") || GamePadAnalogToDigital.verticalAxisInputValue > 0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue > 0.1f) {
				selectionID--;
				MasterAudio.PlaySoundAndForget("NavigationUp");
			}
			
			// The label is refreshed and the box animation restarted from its first frame whenever
			// any direction input happened, even if the two cancelled.
			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("Alternate Flip") || Input.GetButtonDown("Flip") || GamePadAnalogToDigital.verticalAxisInputValue < -0.1f || GamePadAnalogToDigital.verticalAxisInputValue > 0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue < -0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue > 0.1f) {
				int selection = selectionID%selections.Length;
				selectionBoxAnimation.gameObject.SampleAnimation(selectionBoxAnimation.clip, 0);
				selectionBoxAnimation.Play();
				selectionLabel.text = selections[selection].name.ToUpper();
			}
			
			// Listening continues after a confirm unless something calls StopListenForInputs; each
			// transform needs a ConfirmSelection receiver for SendMessage.
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("GamePadStart") || Input.GetButtonDown("GamePadJump")) {
				if(ancillaryListener) {
					ancillaryListener.SetActive(false);
				}
				int selection = selectionID%selections.Length;
				selections[selection].SendMessage("ConfirmSelection");
			}
				
			yield return null;
		}
	}
}
