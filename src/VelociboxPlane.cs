/// <summary>
/// The four tunnel faces the cube can stand on.
/// </summary>
public enum VelociboxPlane
{
	ground,
	ceiling,
	left,
	right
}
