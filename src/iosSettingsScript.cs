using UnityEngine;

public class iosSettingsScript : MonoBehaviour {
	public int targetFPS = 60;
	// Use this for initialization
	void Start () {
		// vSync must be off, or targetFrameRate is ignored.
		QualitySettings.vSyncCount = 0; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reapplied whenever it differs, so changes to targetFPS at runtime take effect.
		if (targetFPS != Application.targetFrameRate)
		{
			Application.targetFrameRate = targetFPS;
		}
	}
}
