/*
 * Shows a level card with its bet list. Once XPTracker reports a level no more than one below this
 * card's levelID, the card swaps in the open look and clicks can raise LevelLoad. Every click also
 * sets LevelScroll.currentLevelPlaying to levelID minus one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelButton : MonoBehaviour, IPointerClickHandler {

	public delegate void LevelAction(int levelID);
	public static event LevelAction LevelLoad;

	public int levelID;
	public Text levelLabel, betsLabel;
	public Image button, ticket;
	public Sprite openButton, openTicket;

	public Color openButtonColor;

	bool interactable;

	// Use this for initialization
	void Start () {
		levelLabel.text = "Level " + levelID.ToString();
		betsLabel.text = "BET: ";
		foreach (int bet in SetupSettings.GetLevelBetStructure (levelID)) {
			betsLabel.text += "$" + bet.ToString() + ",";
		}
		// Drops the trailing comma: bets 1 and 5 build "BET: $1,$5,", which becomes "BET: $1,$5".
		betsLabel.text = betsLabel.text.Substring (0, betsLabel.text.Length-1);
	}

	void OnEnable() {
		XPTracker.XPLevelReached += OpenLevels;
		XPTracker.XPNewLevel += OpenLevels;
	}

	void OnDisable() {
		XPTracker.XPLevelReached -= OpenLevels;
		XPTracker.XPNewLevel -= OpenLevels;
	}
		
	void OpenLevels(int currentLevelID) {
		// With currentLevelID 2, every card with levelID up to 3 opens.
		if (currentLevelID+1 >= levelID) {
			button.sprite = openButton;
			ticket.sprite = openTicket;
			levelLabel.color = openButtonColor;
			interactable = true;
		}
	}

	public void OnPointerClick(PointerEventData data) {
		LevelScroll.currentLevelPlaying = levelID - 1;
		if (LevelLoad != null && interactable) {
			LevelLoad (levelID);
		}
	}
}
