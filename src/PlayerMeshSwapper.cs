using UnityEngine;

/// <summary>
/// The cube's normal mesh, or its ultra mesh at level 9 on super.
/// </summary>
public class PlayerMeshSwapper : MonoBehaviour
{
	public GameObject normalMesh;
	public GameObject ultraMesh;

	static PlayerMeshSwapper _instance;

	public static PlayerMeshSwapper Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayerMeshSwapper)) as PlayerMeshSwapper;
			}
			return _instance;
		}
	}

	public void ShowNormalMesh()
	{
		normalMesh.SetActive(true);
		ultraMesh.SetActive(false);
	}

	public void ShowUltraMesh()
	{
		normalMesh.SetActive(false);
		ultraMesh.SetActive(true);
	}
}
