/*
 * Hides the max feedback object by deactivating it, reached through the Instance found on first
 * use.
 */
using UnityEngine;

public class MaxFeedbackController : MonoBehaviour
{
	public GameObject maxFeedback;

	static MaxFeedbackController _instance;

	public static MaxFeedbackController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MaxFeedbackController)) as MaxFeedbackController;
			}
			return _instance;
		}
	}

	public void DisableMaxFeedback()
	{
		maxFeedback.SetActive(false);
	}
}
