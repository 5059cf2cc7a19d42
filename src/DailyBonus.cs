/*
 * Grants a 100 bonus at most once per day-of-year value, which is kept in PlayerPrefs. When
 * today's bonus is already claimed, it hides its own object.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

public class DailyBonus : MonoBehaviour {

	public delegate void BonusMessages(int bonus);
	public static event BonusMessages DailyBonusAdded;

	public Text myText;

	void Start () {

		LocalNotification.SendNotification (2, 259200L, "Bonus", "Your bonus is awaiting you!", new Color32(255, 68, 68, 255), true, true, true, "app_icon");
		// A missing key reads as 0 while DayOfYear starts at 1, so the first launch always pays.
		if (PlayerPrefs.GetInt ("LastBonus") != DateTime.Now.DayOfYear) {
			PlayerPrefs.SetInt ("LastBonus", DateTime.Now.DayOfYear);
			if (DailyBonusAdded != null) {
				DailyBonusAdded (100);
			}
			myText.text = "100";
		} else {
			DisableMe ();
		}
	}

	void DisableMe() {
		gameObject.SetActive (false);
	}
}
