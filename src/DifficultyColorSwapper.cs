/*
 * Tints whichever of a sprite, 2D sprite and label are assigned with the color for the current
 * difficulty, and re-tints them each time DifficultyColorManager raises its swap event while the
 * component is enabled. On ultra with useGeneratedColor set, a coroutine copies
 * DifficultyColorManager.ultraColor1 onto a widget every frame instead of using the fixed ultra
 * color. Switching to basic or super stops that coroutine by name.
 */
using UnityEngine;
using System.Collections;

public class DifficultyColorSwapper : MonoBehaviour {

	public UISprite sprite;
	public UI2DSprite sprite2D;
	public UILabel label;
	public Color basicColor = Color.white;
	public Color superColor = Color.white;
	public Color ultraColor = Color.white;
	public Color practiceColor = Color.white;
	public bool useGeneratedColor;

	void OnEnable() {
		DifficultyColorManager.TriggerDifficultyColorSwap += SwapColor;
		// Applies the current difficulty at once, so the widget does not keep its old color until
		// the next swap event.
		SwapColor(GameManager.Instance.difficulty);

		if (useGeneratedColor && GameManager.Instance.difficulty == Difficulty.ultra) {
			// Stopping by name first means enabling again does not leave an earlier copy of the
			// loop running alongside the new one.
			StopCoroutine("GetUltraColor");
			StartCoroutine("GetUltraColor");
		}
	}
	void OnDisable() {
		DifficultyColorManager.TriggerDifficultyColorSwap -= SwapColor;
	}

	/// <summary>
	/// Each assigned widget is handled in turn; practice matches no case, so on practice the colors
	/// are left as they were.
	/// </summary>
	private void SwapColor(Difficulty difficulty) {
		if (sprite) {
			switch (difficulty) {
				
				case Difficulty.basic:
					sprite.color = basicColor;
					StopCoroutine("GetUltraColor");
					break;
				
				case Difficulty.super:
					sprite.color = superColor;
					StopCoroutine("GetUltraColor");
					break;
				
				case Difficulty.ultra:
					// When the component is disabled, the fixed ultraColor is set instead of
					// starting the per-frame loop.
					if (useGeneratedColor && enabled) {
						StartCoroutine("GetUltraColor");
					} else {
						sprite.color = ultraColor;
					}
					break;
			}
		}
		if (sprite2D) {
			switch (difficulty) {
				
				case Difficulty.basic:
					sprite2D.color = basicColor;
					StopCoroutine("GetUltraColor");
					break;
				
				case Difficulty.super:
					sprite2D.color = superColor;
					StopCoroutine("GetUltraColor");
					break;
				
				case Difficulty.ultra:
					if (useGeneratedColor && enabled) {
						StartCoroutine("GetUltraColor");
					} else {
						sprite2D.color = ultraColor;
					}
					break;
			}
		}
		if (label) {
			switch (difficulty) {
				
				case Difficulty.basic:
					label.color = basicColor;
					StopCoroutine("GetUltraColor");
					break;
				
				case Difficulty.super:
					label.color = superColor;
					StopCoroutine("GetUltraColor");
					break;
				
				case Difficulty.ultra:
					if (useGeneratedColor && enabled) {
						StartCoroutine("GetUltraColor");
					} else {
						label.color = ultraColor;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Only the first assigned widget, checked in sprite, sprite2D, label order, receives the
	/// generated color; the loop yields once per frame and runs until stopped.
	/// </summary>
	private IEnumerator GetUltraColor() {
		while (true) {
			if (sprite) {
				sprite.color = DifficultyColorManager.ultraColor1;
			}
			else if (sprite2D) {
				sprite2D.color = DifficultyColorManager.ultraColor1;
			}
			else if (label) {
				label.color = DifficultyColorManager.ultraColor1;
			}
			yield return null;
		}
	}
}
