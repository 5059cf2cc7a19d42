/*
 * Slides the level map off to the left when a level loads and back to x 0 when ticket spawning
 * ends, turning the blurred backdrop off and on to match. While the map is showing, Escape quits
 * the app, and LevelUILoaded is raised when a slide-in finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUI : MonoBehaviour {

	public delegate void GUIMovements();
	public static event GUIMovements LevelUILoaded;

	public GameObject blured;

	RectTransform myR;
	bool isHidden;

	void Start () {
		myR = GetComponent<RectTransform> ();
	}

	void Update () {
		if (!isHidden && Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	void OnEnable() {
		LevelButton.LevelLoad += UnloadMapGUI;
		TicketSpowner.EndOfSponwing += LoadMapGUI;
	}
	
	void OnDisable() {
		LevelButton.LevelLoad -= UnloadMapGUI;
		TicketSpowner.EndOfSponwing -= LoadMapGUI;
	}

	void LoadMapGUI() {
		isHidden = false;
		blured.SetActive (true);
		StartCoroutine (MoveGUI(0.0f, true));
	}

	void UnloadMapGUI(int levelID) {
		isHidden = true;
		blured.SetActive (false);
		StartCoroutine (MoveGUI(-myR.rect.width));
	}

	IEnumerator MoveGUI(float x, bool show=false) {
		
		Vector2 destination = myR.anchoredPosition;
		destination.x = x;
		
		// Moves 35% of the gap per frame until the squared distance is at most 1. The event is
		// raised just before the final snap.
		while ((myR.anchoredPosition - destination).sqrMagnitude > 1.0f) {
			myR.anchoredPosition = Vector2.Lerp (myR.anchoredPosition, destination, 0.35f);
			yield return null;
		}
		if (show && LevelUILoaded != null) {
			LevelUILoaded ();
		}
		myR.anchoredPosition = destination;
		yield return null;
	}
}
