using UnityEngine;

/// <summary>
/// What the cube meets: a pickup scores and fills the meter (and moves the tutorial on), a pattern's
/// spawn trigger brings the next pattern.
/// </summary>
public class PlayerBlockInteractionModel : MonoBehaviour
{
	public bool invulnerable;
	public Transform pickUpEffect;
	public Transform heatWaveEffect;

	static PlayerBlockInteractionModel _instance;

	public delegate void PickUpHandler();
	public static event PickUpHandler OnPickUp;

	public static PlayerBlockInteractionModel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayerBlockInteractionModel)) as PlayerBlockInteractionModel;
			}
			return _instance;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "PickUp")
		{
			other.gameObject.SetActive(false);
			if (OnPickUp != null)
			{
				OnPickUp();
			}
			GameManager.Instance.AddScore();
			GameManager.Instance.AddMultiplierMeter(1);
			PathologicalGames.PoolManager.Pools["EffectsPool"].Spawn(pickUpEffect, other.transform.position, Quaternion.identity);

			if (PlayerStateManager.inTutorial)
			{
				TutorialManager.tutorialProgressPoints++;
				TutorialManager.Instance.FeedbackTutorial();
			}
		}
		else if (other.tag == "SpawnTrigger")
		{
			other.transform.parent.SendMessage("SpawnNextBlockPattern");
		}
	}

	/// <summary>
	/// The cube stops where it is, with a shake.
	/// </summary>
	public void StopPlayerRun()
	{
		GetComponent<PlayerMovementModel>().TranslateLaterally(0);
		Thinksquirrel.Utilities.CameraShake.ShakeAll();
	}

	public void InstantiateHeatWave()
	{
		PathologicalGames.PoolManager.Pools["EffectsPool"].Spawn(heatWaveEffect, transform.position, Quaternion.identity);
	}
}
