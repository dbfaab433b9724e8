/*
 * Keeps a shared colour cycling every frame and passes difficulty colour swaps on through a static
 * event.
 */
using UnityEngine;

public class DifficultyColorManager : MonoBehaviour
{
	/// <summary>
	/// A colour made anew every frame, cycling through the hues.
	/// </summary>
	public static Color ultraColor1 = Color.white;
	public float cycleSpeed = 2;
	private float phase;

	static DifficultyColorManager _instance;

	public delegate void DifficultyColorSwapHandler(Difficulty difficulty);
	public static event DifficultyColorSwapHandler TriggerDifficultyColorSwap;

	public static DifficultyColorManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DifficultyColorManager)) as DifficultyColorManager;
			}
			return _instance;
		}
	}

	void Update()
	{
		// With cycleSpeed 2, phase grows 2 radians a second, so one hue cycle takes about 3.14
		// seconds.
		phase += Time.deltaTime * cycleSpeed;
		// Channels are sines a third of a turn apart, each mapped from -1..1 into 0..1.
		ultraColor1 = new Color(0.5f + 0.5f * Mathf.Sin(phase), 0.5f + 0.5f * Mathf.Sin(phase + 2.094f), 0.5f + 0.5f * Mathf.Sin(phase + 4.189f), 1);
	}

	public void ExternallyTriggerDifficultyColorSwap(Difficulty difficulty)
	{
		if (TriggerDifficultyColorSwap != null)
		{
			TriggerDifficultyColorSwap(difficulty);
		}
	}
}
