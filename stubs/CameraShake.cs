// Stand-in for Thinksquirrel's CameraShake. There is no renderer here: it only logs the shake.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
	public class CameraShake
	{
		public static void ShakeAll() { Debug.Log("[shake]"); }
	}
}
