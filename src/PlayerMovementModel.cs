using UnityEngine;

/// <summary>
/// Moves the cube along the plane it stands on, within LevelManager.levelConstraints (x: half the
/// tunnel's width, y: half its height). Lateral -1 is the cube's own left as it stands on its plane.
/// A flip takes it to the opposite plane; at a plane's edge with that side held it rides onto the next
/// plane round. GameManager.currentPlane always says where it is.
/// </summary>
public class PlayerMovementModel : MonoBehaviour
{
	public float lateralSpeed = 600;
	private int lateralDirection;
	private bool leftKeyPressed;
	private bool rightKeyPressed;

	public void TranslateLaterally(int direction)
	{
		lateralDirection = direction;
	}

	public void SetKeyPressed(int side, bool pressed)
	{
		if (side < 0)
			leftKeyPressed = pressed;
		else
			rightKeyPressed = pressed;
	}

	public void Flip180Degrees()
	{
		VelociboxPlane plane = GameManager.currentPlane;
		float lateral = Lateral(plane);
		GameManager.currentPlane = Opposite(plane);
		transform.localPosition = Place(GameManager.currentPlane, -lateral);
	}

	void Update()
	{
		VelociboxPlane plane = GameManager.currentPlane;
		float halfWidth = HalfWidth(plane);
		float lateral = Lateral(plane) + lateralDirection * lateralSpeed * Time.deltaTime;

		if (lateralDirection != 0 && Mathf.Abs(lateral) >= halfWidth && (lateralDirection < 0 ? leftKeyPressed : rightKeyPressed))
		{
			// Rides off the edge onto the next plane, coming in at that plane's far side.
			plane = NextPlane(plane, lateralDirection);
			lateral = -lateralDirection * HalfWidth(plane);
			GameManager.currentPlane = plane;
		}
		transform.localPosition = Place(plane, Mathf.Clamp(lateral, -HalfWidth(plane), HalfWidth(plane)));
		// Moves only on the frames it is told to: a controller that stops calling stops the cube.
		lateralDirection = 0;
	}

	static VelociboxPlane Opposite(VelociboxPlane plane)
	{
		switch (plane)
		{
			case VelociboxPlane.ground: return VelociboxPlane.ceiling;
			case VelociboxPlane.ceiling: return VelociboxPlane.ground;
			case VelociboxPlane.left: return VelociboxPlane.right;
			default: return VelociboxPlane.left;
		}
	}

	/// <summary>
	/// The plane met by riding off this one's edge on the given side.
	/// </summary>
	static VelociboxPlane NextPlane(VelociboxPlane plane, int side)
	{
		switch (plane)
		{
			case VelociboxPlane.ground: return side < 0 ? VelociboxPlane.left : VelociboxPlane.right;
			case VelociboxPlane.ceiling: return side < 0 ? VelociboxPlane.right : VelociboxPlane.left;
			case VelociboxPlane.left: return side < 0 ? VelociboxPlane.ceiling : VelociboxPlane.ground;
			default: return side < 0 ? VelociboxPlane.ground : VelociboxPlane.ceiling;
		}
	}

	static float HalfWidth(VelociboxPlane plane)
	{
		return plane == VelociboxPlane.ground || plane == VelociboxPlane.ceiling ? LevelManager.levelConstraints.x : LevelManager.levelConstraints.y;
	}

	float Lateral(VelociboxPlane plane)
	{
		Vector3 position = transform.localPosition;
		switch (plane)
		{
			case VelociboxPlane.ground: return position.x;
			case VelociboxPlane.ceiling: return -position.x;
			case VelociboxPlane.left: return -position.y;
			default: return position.y;
		}
	}

	Vector3 Place(VelociboxPlane plane, float lateral)
	{
		Vector2 constraints = LevelManager.levelConstraints;
		float z = transform.localPosition.z;
		switch (plane)
		{
			case VelociboxPlane.ground: return new Vector3(lateral, -constraints.y, z);
			case VelociboxPlane.ceiling: return new Vector3(-lateral, constraints.y, z);
			case VelociboxPlane.left: return new Vector3(-constraints.x, -lateral, z);
			default: return new Vector3(constraints.x, lateral, z);
		}
	}
}
