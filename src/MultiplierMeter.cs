/*
 * Gives the meter amount needed to leave the current multiplier, by difficulty, for
 * AddMultiplierMeter to compare against.
 */
using UnityEngine;

public class MultiplierMeter : MonoBehaviour {

	public static float NextRequiredMeter(int currentMultiplier) {
		
		// This default of 3.0 applies to any multiplier a switch doesn't list, such as 0 outside
		// basic and ultra, or 9 and above.
		float requiredMeter = 3.0f;
		
		// Practice is checked on its own, and then basic, super and ultra form one chain; a game
		// has one difficulty at a time, so only one switch sets the value.
		if (GameManager.Instance.difficulty == Difficulty.practice) {
			switch (currentMultiplier) {
			case 1:
				requiredMeter = 6.0f;
				break;
			case 2:
				requiredMeter = 6.0f;
				break;
			case 3:
				requiredMeter = 6.0f;
				break;
			case 4:
				requiredMeter = 6.0f;
				break;
			case 5:
				requiredMeter = 6.0f;
				break;
			case 6:
				requiredMeter = 6.0f;
				break;
			case 7:
				requiredMeter = 6.0f;
				break;
			case 8:
				requiredMeter = 6.0f;
				break;
			}
		} 
		
		if (GameManager.Instance.difficulty == Difficulty.basic) {
			switch (currentMultiplier) {
			case 0:
				requiredMeter = 4.0f;
				break;
			case 1:
				requiredMeter = 6.0f;
				break;
			case 2:
				requiredMeter = 6.0f;
				break;
			case 3:
				requiredMeter = 6.0f;
				break;
			case 4:
				requiredMeter = 6.0f;
				break;
			case 5:
				requiredMeter = 6.0f;
				break;
			case 6:
				requiredMeter = 6.0f;
				break;
			case 7:
				requiredMeter = 6.0f;
				break;
			case 8:
				requiredMeter = 6.0f;
				break;
			}
		} else if (GameManager.Instance.difficulty == Difficulty.super) {
			switch (currentMultiplier) {
			case 1:
				requiredMeter = 6.0f;
				break;
			case 2:
				requiredMeter = 6.0f;
				break;
			case 3:
				requiredMeter = 6.0f;
				break;
			case 4:
				requiredMeter = 6.0f;
				break;
			case 5:
				requiredMeter = 6.0f;
				break;
			case 6:
				requiredMeter = 6.0f;
				break;
			case 7:
				requiredMeter = 6.0f;
				break;
			case 8:
				requiredMeter = 6.0f;
				break;
			}
		} else if (GameManager.Instance.difficulty == Difficulty.ultra) {
			// Ultra rises level by level: 5.0 at multiplier 1, 5.4 at 3, 6.0 at 6 and 7.0 at 8.
			// Basic and super need 6.0 at each level from 1 to 8.
			switch (currentMultiplier) {
			case 0:
				requiredMeter = 4.0f;
				break;
			case 1:
				requiredMeter = 5.0f;
				break;
			case 2:
				requiredMeter = 5.2f;
				break;
			case 3:
				requiredMeter = 5.4f;
				break;
			case 4:
				requiredMeter = 5.6f;
				break;
			case 5:
				requiredMeter = 5.8f;
				break;
			case 6:
				requiredMeter = 6.0f;
				break;
			case 7:
				requiredMeter = 6.5f;
				break;
			case 8:
				requiredMeter = 7f;
				break;
			}
		}
		return requiredMeter;
	}
}
