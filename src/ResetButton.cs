/*
 * Overwrites the saved progress, balance and prompt keys with fixed values, saves them and quits.
 */
using UnityEngine;
using System;

public class ResetButton : MonoBehaviour {

	public void ResetStats() {
		PlayerPrefs.SetInt ("LevelID", 5);
		PlayerPrefs.SetInt ("CurrentXP", 0);
		PlayerPrefs.SetInt ("Balance", 100);
		// Storing yesterday's day number makes DailyBonus pay on the next launch.
		PlayerPrefs.SetInt ("LastBonus", DateTime.Now.DayOfYear-1);
		PlayerPrefs.SetInt ("IsRateAccepted", 0);
		PlayerPrefs.SetInt ("LastProposed", 0);
		PlayerPrefs.Save();
		Application.Quit ();
	}
}
