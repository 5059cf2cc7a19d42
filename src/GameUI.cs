/*
 * Slides the in-level panel onto the screen when a level is chosen and back off to the right once
 * ticket spawning ends. GameUILoaded is raised after each slide-in completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI : MonoBehaviour {

	private RectTransform myR;

	public delegate void GUIMovements();
	public static event GUIMovements GameUILoaded;

	void Start() {
		myR = GetComponent<RectTransform> ();
		// Parks the panel one full width to the right, so it starts off screen.
		myR.anchoredPosition = new Vector2 (myR.rect.width, 0);
	}

	void OnEnable() {
		LevelButton.LevelLoad += LoadLevelGUI;
		TicketSpowner.EndOfSponwing += UnloadLevelGUI;
	}

	void OnDisable() {
		LevelButton.LevelLoad -= LoadLevelGUI;
		TicketSpowner.EndOfSponwing -= UnloadLevelGUI;
	}

	void LoadLevelGUI(int levelID) {
		StartCoroutine (MoveGUI (0f, true));
	}

	void UnloadLevelGUI() {
		StartCoroutine (MoveGUI (myR.rect.width, false));
	}

	IEnumerator MoveGUI(float x, bool show) {

		Vector2 destination = myR.anchoredPosition;
		destination.x = x;
		
		// Each frame covers 35% of the remaining gap; once the squared distance is at or below 1,
		// the loop exits and the panel snaps to the target.
		while ((myR.anchoredPosition - destination).sqrMagnitude > 1.0f) {
			myR.anchoredPosition = Vector2.Lerp (myR.anchoredPosition, destination, 0.35f);
			yield return null;
		}
		
		myR.anchoredPosition = destination;

		if (show && GameUILoaded != null) {
			GameUILoaded ();
		}
		yield return null;
	}

}
