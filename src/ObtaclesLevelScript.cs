/*
 * Holds inspector-set data: obstacle prefab arrays for each tier with matching string arrays, plus
 * two comma-separated block order strings.
 */
using UnityEngine;

public class ObtaclesLevelScript : MonoBehaviour {

	public GameObject[] objBeginner;
	public GameObject[] obj0;
	public GameObject[] obj;
	public GameObject[] obj2;
	public GameObject[] obj3;
	public GameObject[] obj4;
	public GameObject[] obj5;
	public GameObject[] obj6;
	public string[] objBeginnerStr;
	public string[] obj0Str;
	public string[] objStr;
	public string[] obj2Str;
	public string[] obj3Str;
	public string[] obj4Str;
	public string[] obj5Str;
	public string[] obj6Str;
	/// <summary>
	/// Both defaults list five comma-separated numeric entries.
	/// </summary>
	public string orderBlock = "1,2,1,3,0";
	public string orderBlock2 = "1,2,1,3,0";
}
