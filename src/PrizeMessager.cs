/*
 * Handles each prize result. It logs a ticketPlayed analytics event with ticket, level, XP, bet
 * and winnings. A win opens the win window after 2 s and raises MessangerNext only when WonMessage
 * dismisses it. A loss flashes the loss message for 1 s after a 0.5 s wait, then raises
 * MessangerNext.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Analytics;

public class PrizeMessager : MonoBehaviour {

	public delegate void MessangerAction();
	public static event MessangerAction MessangerNext;

	public GameObject WonWindow, LostMessage, nextButton;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable() {
		PrizeManager.PrizeMessage += IncomePrize;
		WonMessage.DismissDialog += WonDialogDismiss;
	}

	void OnDisable() {
		PrizeManager.PrizeMessage -= IncomePrize;
		WonMessage.DismissDialog -= WonDialogDismiss;
	}

	void IncomePrize(int mult) {
		// wonAmount is mult times the bet, so x3 on a 10 bet logs 30. A mult of zero or less takes
		// the loss branch and logs 0.
		Dictionary<string, object> analyticsData = new Dictionary<string, object>(){
			{"ticketID", TicketSpowner.currentTicket.ticketID},
			{"levelID", XPTracker.levelID},
			{"currentXP", XPTracker.currentXP},
			{"lostAmount", BetButton.currentBet},
			{"wonAmount", mult * BetButton.currentBet}
		};

		if (mult > 0) {
			StartCoroutine(WonDialog (mult));
		} else {
			analyticsData["wonAmount"] = 0;
			StartCoroutine (LostDialog());
		}

		Analytics.CustomEvent ("ticketPlayed", analyticsData);
	}

	IEnumerator WonDialog (int mult) {
		yield return new WaitForSeconds(2.0f);
		WonWindow.SetActive (true);
		WonWindow.SendMessage ("SetMultiplier", mult);
		yield return null;
	}

	public void WonDialogDismiss() {
		if (MessangerNext != null) {
			MessangerNext ();
		}
	}

	IEnumerator LostDialog () {
		yield return new WaitForSeconds(0.5f);
		LostMessage.SetActive (true);
		yield return new WaitForSeconds(1.0f);
		LostMessage.SetActive (false);
		if (MessangerNext != null) {
			MessangerNext ();
		}
		yield return null;
	}
}
