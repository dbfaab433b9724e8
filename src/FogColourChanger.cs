/*
 * Sets the scene fog colour from the current difficulty's colour list, picked by level index.
 */
using UnityEngine;

/// <summary>
/// The fog takes the colour of the level, one list per difficulty.
/// </summary>
public class FogColourChanger : MonoBehaviour
{
	public Color[] practiceFogColours;
	public Color[] basicFogColours;
	public Color[] superFogColours;
	public Color[] ultraFogColours;

	static FogColourChanger _instance;

	public static FogColourChanger Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FogColourChanger)) as FogColourChanger;
			}
			return _instance;
		}
	}

	public void SetFogColour(int levelIndex)
	{
		// levelIndex indexes the chosen array directly, so each list needs an entry for every
		// index passed in; e.g. on super with index 2 the fog takes superFogColours[2].
		switch (GameManager.Instance.difficulty)
		{
			case Difficulty.practice:
				RenderSettings.fogColor = practiceFogColours[levelIndex];
				break;
			case Difficulty.basic:
				RenderSettings.fogColor = basicFogColours[levelIndex];
				break;
			case Difficulty.super:
				RenderSettings.fogColor = superFogColours[levelIndex];
				break;
			case Difficulty.ultra:
				RenderSettings.fogColor = ultraFogColours[levelIndex];
				break;
		}
	}
}
