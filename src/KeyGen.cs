/*
 * Returns random key pieces: one letter A to Z, or a whole number 0 to 99 as text with no leading
 * zero.
 */
using UnityEngine;
public class KeyGen
{
	
	public static char[] alphabets={'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'};
	
	public static string GenAlphabets()
	{
		return alphabets[UnityEngine.Random.Range(0,alphabets.Length)].ToString();
	}
	
	public static string GenNumbers()
	{
		return UnityEngine.Random.Range(0,100).ToString();
	}	
}
