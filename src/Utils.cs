/*
 * Holds shared static settings and three helpers: a digit-by-digit integer parser, the largest x
 * among a GameObject's direct children, and the x of whichever of the two heroes is farther ahead.
 */
using UnityEngine;

public class Utils : MonoBehaviour {

	public static int PRO_POINT = 50;
	public static int CONTINUE_POINT = 1;

	public static bool TESTING = false;

	public static int volumeLevel = 1;

	/// <summary>
	/// Builds the value from left to right. For example, "42" gives 0×10+4=4, then 4×10+2=42. It
	/// has no sign handling.
	/// </summary>
	public static int ParseFast(string s )
	{
		int num = 0;
		for (int i = 0; i < s.Length; ++i)
		{
			char letter = s[i];
			num = 10*num;
			num += (int) char.GetNumericValue(letter);
		}
		return num;
	}
	
	public static float getLatestX(GameObject go)
	{
		// Because x starts at 0, an object with no children, or with every child left of x 0,
		// returns 0.
		float x = 0;
		foreach (Transform child in go.transform) 
		{
			if (child.transform.position.x > x)
				x = child.transform.position.x;
		}
		return x;
	}

	public static float getXHero()
	{
		// Takes the farther-right of the two heroes, which ToiletScript uses as its trigger point.
		return Mathf.Max (ScoreScript.getInstance().hero1.transform.position.x, ScoreScript.getInstance().hero2.transform.position.x);
	}
}
