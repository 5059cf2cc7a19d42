/*
 * After ticket spawning ends, offers the rate panel at most once per level, from level 4 up, until
 * the player accepts. Acceptance is saved and opens the store page.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	public GameObject rateUsPanel;

	int lastProposed, isRateAccepted;

	// Use this for initialization
	void Start () {
		lastProposed = PlayerPrefs.GetInt ("LastProposed");
		isRateAccepted = PlayerPrefs.GetInt ("IsRateAccepted");
	}

	void OnEnable() {
		TicketSpowner.EndOfSponwing += CheckForProposal;
	}

	void OnDisable() {
		TicketSpowner.EndOfSponwing -= CheckForProposal;
	}

	void CheckForProposal() {
		// lastProposed holds the last level offered, so after an offer at level 5 the next one
		// waits for level 6.
		if (XPTracker.levelID >= 4 && isRateAccepted == 0 && lastProposed < XPTracker.levelID) {
			lastProposed = XPTracker.levelID;
			PlayerPrefs.SetInt ("LastProposed", XPTracker.levelID);
			PlayerPrefs.Save ();
			rateUsPanel.SetActive (true);
		}
	}

	public void WasAccepted() {
		isRateAccepted = 1;
		PlayerPrefs.SetInt ("IsRateAccepted", 1);
		PlayerPrefs.Save ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.scratchgame");
	}
}
