/*
 * Moves the block pattern along its local negative z each frame while enabled, scaled by level
 * speed and time dilation, and requests the next pattern from the pool once per enable.
 */
using UnityEngine;
using System.Collections;

public class BlockPattern : MonoBehaviour
{
	private Transform _transform;

	private bool _hasSpawnedNextBlockPattern = false;
	
	// Use this for initialization
	void Start ()
	{
		_transform = transform;
	}
	
	void OnEnable()
	{
		StartCoroutine("Move");
			
		// Resetting on enable lets a reused pattern request a successor again.
		_hasSpawnedNextBlockPattern = false;
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator Move()
	{
		while (true)
		{
			if(_transform)
			{
				_transform.Translate (-Vector3.forward * LevelManager.blockPatternSpeed * LevelManager.timeDilation * Time.deltaTime);				
			}
			
			yield return null;
		}
	}
	
	void SpawnNextBlockPattern()
	{
		if(!_hasSpawnedNextBlockPattern)
		{
			// Set before spawning so repeated calls request only one next pattern.
			_hasSpawnedNextBlockPattern = true;
			
			BlockPatternManager.Instance.SpawnBlockPatternFromPool(false);			
		}
	}
}
