/*
 * Auto-scratches the ticket. On level load it converts that level's normalized scratch points into
 * screen pixels. On click, if money suffices, it raises InstaPush, disables itself and drives
 * ScratchTracker along the points in a coroutine; otherwise it raises NeedMoney. onScratchDone
 * stops that coroutine, onScratchReady re-enables the button, and info mode toggles it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InstaScratchButton : MonoBehaviour, IPointerClickHandler {

	public delegate void InstaButton();
	public static event InstaButton InstaPush;

	public delegate void MoneyMessage();
	public static event MoneyMessage NeedMoney;

	Vector2[] scratchPoints;
	Button myButton;
	IEnumerator scratchCR;

	void Start () {
		myButton = GetComponent<Button> ();
	}

	void OnEnable() {
		ScratchTracker.onScratchDone += FadeOutButton;
		ScratchTracker.onScratchDone += StopScratch;
		ScratchTracker.onScratchReady += FadeInButton;
		InfoButton.InfoButtonPush += TurnTicket;
		LevelButton.LevelLoad += OnLevelLoaded;
	}
	
	void OnDisable() {
		ScratchTracker.onScratchDone -= FadeOutButton;
		ScratchTracker.onScratchDone -= StopScratch;
		ScratchTracker.onScratchReady -= FadeInButton;
		InfoButton.InfoButtonPush -= TurnTicket;
		LevelButton.LevelLoad -= OnLevelLoaded;
	}

	void OnLevelLoaded (int levelID) {

		scratchPoints = new Vector2[SetupSettings.scretchPoints[levelID].Length];

		// k is 1 at a 0.5625 width-to-height ratio and shrinks on wider screens, pulling x toward
		// the centre. On a 1440x1920 screen (0.75), k is 0.75, so x 0.9 lands at 0.5 + 0.4*0.75 =
		// 0.8 of the width.
		float k = 0.5625f / ((float)Screen.width / Screen.height);

		for (int i = 0; i < SetupSettings.scretchPoints[levelID].Length; i++) {
			scratchPoints[i] = new Vector2 ((0.5f + (SetupSettings.scretchPoints[levelID][i].x - 0.5f) * k) * Screen.width, SetupSettings.scretchPoints[levelID][i].y * Screen.height);
		}
	}

	public void OnPointerClick (PointerEventData data) {

		if (!myButton.interactable) {
			return;
		}

		if (!Cashier.IsEnoughMoney()) {
			if (NeedMoney != null) {
				NeedMoney ();
			}
			return;
		}

		if (InstaPush != null) {
			InstaPush ();
		}

		FadeOutButton ();

		scratchCR = MakeScratch ();
		StartCoroutine (scratchCR);
	}

	public IEnumerator MakeScratch() {

		Vector2 pos = scratchPoints [0];
		ScratchTracker.instance.Scratch (pos, true);

		// timeFactor grows 7 per second, so each segment takes about 1/7 s. Only the first point
		// is sent with true.
		for (int i = 1; i < scratchPoints.Length; i++) {
			float timeFactor = 0;
			float startTime = Time.time;
			while (timeFactor < 1.0f) {
				timeFactor = (Time.time - startTime) * 7;
				pos = Vector2.Lerp (scratchPoints [i - 1], scratchPoints [i], timeFactor);
				ScratchTracker.instance.Scratch (pos, false);
				yield return null;
			}
		} 

	}

	void TurnTicket(bool infoON) {

		if (infoON) {
			myButton.interactable = false;
		} else {
			myButton.interactable = true;
		}
	}

	void FadeOutButton() {
		myButton.interactable = false;
	}

	void FadeInButton() {
		myButton.interactable = true;
	}

	void StopScratch() {
		if (scratchCR != null) {
			StopCoroutine (scratchCR);
		}
	}
}
