/*
 * Computes the seconds from now until hour 20 of a day nextdays ahead, keeping the current
 * minutes.
 */
using UnityEngine;
using System;
public class LocalPushScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	

	}

	double getSeconds(int nextdays){
		
		DateTime date1 = DateTime.Now.AddDays (nextdays);
		
		// At 14:30 with nextdays 1: tomorrow at 14:30 plus 6 hours gives 20:30, about 108000
		// seconds.
		date1 = date1.AddHours (20 - DateTime.Now.Hour);

		return (date1 - DateTime.Now).TotalSeconds;
		
	}

}
