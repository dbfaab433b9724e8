/*
 * Drives a vertical menu by moving a selection box beside the highlighted entry and recoloring the
 * entries' UILabels, with a per-frame coroutine reading the keyboard, buttons and gamepad axes.
 * Listening starts in Start when flagged, or when one of four managers' ActivateNavigationMenu
 * events names this navigationMenu, and StopListenForInputs ends it and restores the starting
 * entry 0.4 seconds later. Confirm sends ConfirmSelection to the chosen entry; Escape or the
 * gamepad back button sends HideThisPanel to managerScript. Labels are cached in Start, so
 * ResetSelection and the loop rely on Start having run.
 */
using UnityEngine;
using System.Collections;
public class MenuNavigation : MonoBehaviour {
	public NavigationMenu navigationMenu;
	/// <summary>
	/// The highlighted entry is selectionID modulo selections.Length; starting at 1000 leaves room
	/// for many up presses before the value goes negative.
	/// </summary>
	public int selectionID = 1000; 
	public bool listenForInputsOnStart;
	public Transform selectionBoxTransform;
	public Animation selectionBoxAnimation;
	public Transform[] selections;
	/// <summary>
	/// Set active each time listening starts.
	/// </summary>
	public GameObject[] buttons;
	/// <summary>
	/// Parallel to selections: index i of both arrays is the same entry, and every entry needs a
	/// UILabel because the recolor loops touch each element.
	/// </summary>
	private UILabel[] labels;
	public Color defaultColor = Color.black;
	public Color highlightColor = Color.white;
	/// <summary>
	/// Places the box 5 units above the entry's local y; an entry at y = -40 puts the box at -35.
	/// </summary>
	private float OffsetY = 5;
	private int initSelectionID;
	public MonoBehaviour managerScript;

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
		initSelectionID = selectionID;
		GetSelectionComponents();
		if(listenForInputsOnStart) {
			StartCoroutine("ListenForInputs");
		}
	}
	private void GetSelectionComponents() {
		labels = new UILabel[selections.Length];
		for (int i = 0; i < selections.Length; i++) {
			labels[i] = selections[i].GetComponent<UILabel>();
		}
	}
	// Ensure all buttons are active in menus
	private void EnableButtons() {
		if (buttons.Length > 0) {
			foreach (GameObject button in buttons) {
				button.SetActive(true);
			}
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
	/// <summary>
	/// Puts the box and colors back on the starting entry, repeating the steps the loop does after
	/// a move.
	/// </summary>
	private void ResetSelection() {
		selectionID = initSelectionID;
		int selection = selectionID%selections.Length;
		Vector3 newSelectionPosition = selections[selection].localPosition;
		newSelectionPosition.y += OffsetY;
		selectionBoxTransform.localPosition = newSelectionPosition;
		foreach (UILabel label in labels) {
			label.color = defaultColor;
			// The label named BackButton gets a dark color on basic and white otherwise instead of
			// defaultColor.
			if (label.name == "BackButton") {
				if (GameManager.Instance.difficulty == Difficulty.basic) {
					label.color = new Color(0.19f, 0.22f, 0.29f, 1f);
				} else {
					label.color = Color.white;
				}
			}
		}
		// Set last so the highlight overrides both defaultColor and the BackButton color.
		labels[selection].color = highlightColor;
	}
	public IEnumerator ListenForInputs() {
		EnableButtons();
		
			while(true) {
				if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetButtonDown("Alternate Flip") || GamePadAnalogToDigital.verticalAxisInputValue < -0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue < -0.1f) {
					selectionID++;
					MasterAudio.PlaySoundAndForget("NavigationDown");
				}
				if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("Flip") || GamePadAnalogToDigital.verticalAxisInputValue > 0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue > 0.1f) {
					selectionID--;
					MasterAudio.PlaySoundAndForget("NavigationUp");
				}
				
				// Fires when any direction input happened, even if down and up cancelled,
				// restarting the box animation from its first frame.
				if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown("Alternate Flip") || Input.GetButtonDown("Flip") || GamePadAnalogToDigital.verticalAxisInputValue < -0.1f || GamePadAnalogToDigital.verticalAxisInputValue > 0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue < -0.1f || GamePadAnalogToDigital.verticalAxisStickInputValue > 0.1f) {
					int selection = selectionID%selections.Length;
					Vector3 newPosition = selections[selection].localPosition;
					newPosition.y += OffsetY;
					selectionBoxTransform.localPosition = newPosition;
					selectionBoxAnimation.gameObject.SampleAnimation(selectionBoxAnimation.clip, 0);
					selectionBoxAnimation.Play();
					foreach(UILabel label in labels) {
						label.color = defaultColor;
						if (label.name == "BackButton") {
							if (GameManager.Instance.difficulty == Difficulty.basic) {
								label.color = new Color(0.19f, 0.22f, 0.29f, 1f);
							} else {
								label.color = Color.white;
							}
						}
					}
					labels[selection].color = highlightColor;
				}
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("GamePadStart") || Input.GetButtonDown("GamePadJump")) {
					int selection = selectionID%selections.Length;
					selections[selection].SendMessage("ConfirmSelection");
				}
				// managerScript must have a HideThisPanel receiver, as MenuButton does.
				if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("GamePadBack")) {
					MasterAudio.PlaySoundAndForget("Confirm");
					managerScript.SendMessage("HideThisPanel");
				}
				
				yield return null;
			}
	}
}
