/*
 * Shows progress toward the next multiplier as the fill of a meter sprite each frame, and recolors
 * the meter's background and feedback sprites from per-difficulty color arrays whenever
 * GameManager raises OnMultiplierChange. The arrays are indexed by multiplier minus one, so each
 * needs an entry for every multiplier its difficulty reaches. On super at multiplier 9 the arrays
 * are skipped and Update copies DifficultyColorManager.ultraColor1 onto all three sprites every
 * frame.
 */
using UnityEngine;

public class MultiplierMeterDisplay : MonoBehaviour {

	public UISprite multiplierMeterSprite;
	public UI2DSprite multiplierBoxSprite;
	public UISprite multiplierMeterBackgroundSprite;
	public UISprite multiplierMeterFeedbackSprite;
	public UISprite multiplierMeterMaxFeedbackSprite;
	public Color[] meterColour;
	public Color[] superMeterColour;
	public Color[] ultraMeterColour;
	public Color[] practiceMeterColour;
	public Color maxFeedbackColour;
	
	void OnEnable() {
		GameManager.OnMultiplierChange += ChangeMultiplierIndicatorColours;

		// Applies the colors for the current multiplier at once instead of waiting for the next
		// change.
		ChangeMultiplierIndicatorColours();
	}
	void OnDisable() {
		GameManager.OnMultiplierChange -= ChangeMultiplierIndicatorColours;
	}
	void OnDestroy() {
		GameManager.OnMultiplierChange -= ChangeMultiplierIndicatorColours;
	}


	// Update is called once per frame
	void Update () {
		// Fill is the current meter divided by what the current multiplier needs to advance.
		multiplierMeterSprite.fillAmount = GameManager.multiplierMeter/MultiplierMeter.NextRequiredMeter(GameManager.multiplier);

		// At the top multiplier on super, use the generated ultra colouring
		if (GameManager.Instance.difficulty == Difficulty.super && GameManager.multiplier == 9) {
			multiplierMeterBackgroundSprite.color = DifficultyColorManager.ultraColor1;
			multiplierMeterFeedbackSprite.color = DifficultyColorManager.ultraColor1;
			multiplierMeterMaxFeedbackSprite.color = DifficultyColorManager.ultraColor1;
		}
	}
	private void ChangeMultiplierIndicatorColours() {
		switch(GameManager.Instance.difficulty) {
			
			case Difficulty.practice:
				multiplierMeterBackgroundSprite.color = practiceMeterColour[GameManager.multiplier-1];
				multiplierMeterFeedbackSprite.color = practiceMeterColour[GameManager.multiplier-1];
				multiplierMeterMaxFeedbackSprite.color = maxFeedbackColour;
				break;
			case Difficulty.basic:
				multiplierMeterBackgroundSprite.color = meterColour[GameManager.multiplier-1];
				multiplierMeterFeedbackSprite.color = meterColour[GameManager.multiplier-1];
				multiplierMeterMaxFeedbackSprite.color = maxFeedbackColour;
				break;
			
			case Difficulty.super:
				// At 9 the colors are left to Update, which overwrites them each frame.
				if (GameManager.multiplier != 9) {
					multiplierMeterBackgroundSprite.color = superMeterColour[GameManager.multiplier-1];
					multiplierMeterFeedbackSprite.color = superMeterColour[GameManager.multiplier-1];
				}
				break;
			
			// Super and ultra leave the max feedback sprite's color unchanged.
			case Difficulty.ultra:
				multiplierMeterBackgroundSprite.color = ultraMeterColour[GameManager.multiplier-1];
				multiplierMeterFeedbackSprite.color = ultraMeterColour[GameManager.multiplier-1];
				break;
			
		}
	}
}
