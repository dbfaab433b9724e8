using UnityEngine;

public class MultiplierDisplay : MonoBehaviour {
	private UILabel multiplierLabel;

	void Start() {
		multiplierLabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame, so any change to the multiplier shows up.
		multiplierLabel.text = GameManager.multiplier.ToString();
	}
}
