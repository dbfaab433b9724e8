/*
 * A coroutine lowers a dissolve value from 1 toward 0 over dissolveSeconds and writes it to every
 * plane's material each frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dissolves the tunnel planes in: their materials' "_Dissolve" goes from 1 to 0.
/// </summary>
public class PlaneDissolver : MonoBehaviour
{
	public Renderer[] planes;
	public float dissolveSeconds = 1;

	static PlaneDissolver _instance;

	public static PlaneDissolver Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlaneDissolver)) as PlaneDissolver;
			}
			return _instance;
		}
	}

	IEnumerator DissolveInAll()
	{
		for (float dissolve = 1; dissolve > 0; dissolve -= Time.deltaTime / dissolveSeconds)
		{
			SetDissolve(dissolve);
			yield return null;
		}
		// The loop can stop just above 0, so the last step sets exactly 0.
		SetDissolve(0);
	}

	void SetDissolve(float dissolve)
	{
		foreach (Renderer plane in planes)
		{
			plane.material.SetFloat("_Dissolve", dissolve);
		}
	}
}
