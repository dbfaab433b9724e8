using UnityEngine;

/// <summary>
/// The slam that starts a run: the cube back on the ground in the middle, then after a short delay the
/// tutorial's first step or the run.
/// </summary>
public class PlayerStateManager : MonoBehaviour
{
	public static bool inTutorial;
	public float slamDelay = 1;

	static PlayerStateManager _instance;

	public static PlayerStateManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayerStateManager)) as PlayerStateManager;
			}
			return _instance;
		}
	}

	public void CubeSlam()
	{
		Transform player = GameManager.Instance.player;
		player.localPosition = new Vector3(0, -LevelManager.levelConstraints.y, player.localPosition.z);
		GameManager.currentPlane = VelociboxPlane.ground;
		MasterAudio.PlaySoundAndForget("CubeSlam");
		Thinksquirrel.Utilities.CameraShake.ShakeAll();
		Invoke("StartRun", slamDelay);
	}

	void StartRun()
	{
		if (inTutorial)
		{
			TutorialManager.Instance.StartStepOneTutorial();
		}
		else
		{
			GameManager.Instance.StartGame();
		}
	}
}
