/*
 * Cycles a camera's field of view through 45, 80, 120, 170 and 20 degrees, updating the label and
 * easing the camera toward each new value.
 */
using UnityEngine;
using System.Collections;

public class FieldOfVisionButton : MonoBehaviour {

	public Camera _camera;
	public UILabel buttonLabel;
	private float targetFOV = 45;

	public void ToggleFieldOfVision()
	{
		StopAllCoroutines();

		switch ((int)targetFOV) {
			case 45:	targetFOV = 80;		break;
			case 80:	targetFOV = 120;	break;
			case 120:	targetFOV = 170;	break;
			case 170:	targetFOV = 20;		break;
			case 20:	targetFOV = 45;		break;
		}

		buttonLabel.text = "FOV: " + targetFOV.ToString();
		StartCoroutine ("InterpolateToNewTargetFOV");
	}

	public IEnumerator InterpolateToNewTargetFOV()
	{
		while (true) {
			// Moves at most 200 degrees per second, so going from 45 to 80 takes about 0.175 s;
			// reaching the target stops this coroutine.
			_camera.fieldOfView = Mathf.MoveTowards (_camera.fieldOfView, targetFOV, Time.deltaTime * 200);
			if (_camera.fieldOfView == targetFOV) {
				StopAllCoroutines();
			}
			yield return null;
		}
	}
}
