/// <summary>
/// The four difficulty levels; the score service receives them cast to int.
/// </summary>
public enum Difficulty
{
	practice,
	basic,
	super,
	ultra
}
