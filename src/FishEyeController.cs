/*
 * Sets a target strength and runs one coroutine that moves the material's _Strength float toward
 * it each frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Eases the fish-eye effect's strength in (menus) or out (runs).
/// </summary>
public class FishEyeController : MonoBehaviour
{
	public Material fishEyeMaterial;
	public float fullStrength = 1;
	public float speed = 2;
	private float targetStrength;

	static FishEyeController _instance;

	public static FishEyeController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FishEyeController)) as FishEyeController;
			}
			return _instance;
		}
	}

	public void InterpolateFishEye(bool fishEyeOn)
	{
		targetStrength = fishEyeOn ? fullStrength : 0;
		// Stopping the running coroutine first keeps two from pulling the value toward different
		// targets.
		StopCoroutine("InterpolateStrength");
		StartCoroutine("InterpolateStrength");
	}

	IEnumerator InterpolateStrength()
	{
		while (fishEyeMaterial.GetFloat("_Strength") != targetStrength)
		{
			// At speed 2, going from 1 to 0 takes about half a second.
			fishEyeMaterial.SetFloat("_Strength", Mathf.MoveTowards(fishEyeMaterial.GetFloat("_Strength"), targetStrength, Time.deltaTime * speed));
			yield return null;
		}
	}
}
