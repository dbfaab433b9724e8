/*
 * Widens the camera's field of view on each warp, and a coroutine eases it back to the stored
 * resting value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Warp speed: the camera's field of view jumps wide and eases back to where it was.
/// </summary>
public class FOVManager : MonoBehaviour
{
	public Camera _camera;
	public float warpFieldOfView = 40;
	public float returnSpeed = 60;
	private float normalFieldOfView;
	private bool warping;

	static FOVManager _instance;

	public static FOVManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FOVManager)) as FOVManager;
			}
			return _instance;
		}
	}

	public void StartWarpSpeed()
	{
		// A call during a return keeps the earlier resting value, so repeated warps don't push the
		// view ever wider.
		if (!warping)
		{
			normalFieldOfView = _camera.fieldOfView;
		}
		warping = true;
		_camera.fieldOfView = normalFieldOfView + warpFieldOfView;
		StopCoroutine("ReturnFromWarpSpeed");
		StartCoroutine("ReturnFromWarpSpeed");
	}

	IEnumerator ReturnFromWarpSpeed()
	{
		while (_camera.fieldOfView != normalFieldOfView)
		{
			yield return null;
			// E.g. a resting 60 jumps to 100 and comes back at 60 degrees a second, in about 0.67
			// seconds.
			_camera.fieldOfView = Mathf.MoveTowards(_camera.fieldOfView, normalFieldOfView, Time.deltaTime * returnSpeed);
		}
		warping = false;
	}
}
