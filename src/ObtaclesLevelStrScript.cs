/*
 * Holds only the two block order strings, with ObtaclesLevelScript's defaults.
 */
using UnityEngine;

public class ObtaclesLevelStrScript : MonoBehaviour {

	public string orderBlock = "1,2,1,3,0";
	public string orderBlock2 = "1,2,1,3,0";
}
