/*
 * Holds a level-up reported by XPTracker until the current ticket is trashed, then shows the
 * celebration panel with the wheel button; with nothing pending it raises LevelCheckComplete at
 * once. When the wheel finishes, it shows the continue button and hides the wheel. GoToNewTicket
 * raises BackToLevels, hides the panel parts, zeroes the scale and raises LevelCheckComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewLevelMessage : MonoBehaviour {

	public delegate void LevelMessage();
	public static event LevelMessage LevelCheckComplete;
	public static event LevelMessage BackToLevels;

	public GameObject panel, button, particles, salute, wheelOfFortune, wheelButton;
	public Text levelText;

	int newLevel;
	Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}

	void OnEnable() {
		XPTracker.XPNewLevel += NewLevelReached;
		Ticket.TicketTrashed += TrashedTicketCheck;
		Wheel.BonusAdded += WheelDone;
	}

	void OnDisable() {
		XPTracker.XPNewLevel -= NewLevelReached;
		Ticket.TicketTrashed -= TrashedTicketCheck;
		Wheel.BonusAdded -= WheelDone;
	}

	void NewLevelReached(int levelID) {
		newLevel = levelID;
	}

	void TrashedTicketCheck() {
		// newLevel 0 means nothing is pending, so a level-up reported as 0 is never shown. The
		// reset below makes each level-up show once.
		if (newLevel != 0) {
			panel.SetActive (true);
			// Displays the id plus one, so levelID 3 shows "4".
			levelText.text = (newLevel+1).ToString ();
			levelText.gameObject.SetActive (true);
			wheelButton.SetActive (true);
			particles.SetActive (true);
			salute.SetActive (true);
			newLevel = 0;
			anim.SetTrigger ("show");
		} else if (LevelCheckComplete != null) {
			LevelCheckComplete ();
		}
	}

	void WheelDone(int flag) {
		button.SetActive (true);
		wheelOfFortune.GetComponent<Animator> ().SetTrigger ("Hide");
	}

	public void GoToNewTicket() {
		if (BackToLevels != null) {
			BackToLevels ();
		}
		panel.SetActive (false);
		levelText.gameObject.SetActive (false);
		button.SetActive (false);
		particles.SetActive (false);
		salute.SetActive (false);
		GetComponent<RectTransform> ().localScale = Vector3.zero;
		if (LevelCheckComplete != null) {
			LevelCheckComplete ();
		}
	}
}
