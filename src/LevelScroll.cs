/*
 * Snaps the vertical level list to one of six evenly spaced scrollbar values. After a drag, once
 * the speed falls under 100, it glides to the nearest step. At start and whenever the map slides
 * back, it glides to the step for currentLevelPlaying. The dragging and sliding flags stop the
 * snap from starting mid-drag or mid-glide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelScroll : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IEndDragHandler {

	ScrollRect myScroll;

	int stepsNumber = 6;
	float[] steps;
	float halfStep;

	bool dragging, sliding;

	public static int currentLevelPlaying;

	void Start () {
		myScroll = GetComponent<ScrollRect> ();
		// Six steps give halfStep 0.1, so the steps are 0, 0.2, 0.4, 0.6, 0.8 and 1.0.
		halfStep = 0.5f / (stepsNumber-1);
		steps = new float[stepsNumber];
		for (int i = 0; i < stepsNumber; i++) {
			steps [i] = i * 2 * halfStep;
		}
		myScroll.onValueChanged.AddListener(scr);

		currentLevelPlaying = XPTracker.levelID;
		ScrollToCurrentLevel ();
	}

	void OnEnable() {
		LevelUI.LevelUILoaded += ScrollToCurrentLevel;
		XPTracker.XPNewLevel += NewLevelReached;
	}
	
	void OnDisable() {
		LevelUI.LevelUILoaded -= ScrollToCurrentLevel;
		XPTracker.XPNewLevel -= NewLevelReached;
	}

	void NewLevelReached(int levelID) {
		currentLevelPlaying = levelID;
	}

	void ScrollToCurrentLevel() {
		sliding = true;
		// Steps are indexed in reverse, so currentLevelPlaying 0 selects steps[5], value 1.0.
		StartCoroutine (SlideTo(steps[stepsNumber-(currentLevelPlaying+1)]));
	}

	public void OnBeginDrag (PointerEventData data) {
		StopAllCoroutines ();
		dragging = true;
		sliding = false;
	}

	public void scr(Vector2 data) {
		if (!dragging && !sliding) {
			if (Mathf.Abs(myScroll.velocity.y) < 100.0f) {
				sliding = true;
				OnStop ();
			}
		} 
	}

	public void OnEndDrag (PointerEventData data) {
		dragging = false;
	}

	void OnStop() {
		for (int i = 0; i < steps.Length; i++) {
			// Takes the first step whose band covers the value: 0.33 fails 0.1 and 0.3, passes
			// 0.5, and snaps to 0.4.
			if (myScroll.verticalScrollbar.value < steps [i] + halfStep) {
				StartCoroutine (SlideTo (steps [i]));
				break;
			}
		}
	}

	IEnumerator SlideTo(float target) {
		while (Mathf.Abs(myScroll.verticalScrollbar.value - target) > 0.01f) {
			myScroll.verticalScrollbar.value = Mathf.Lerp(myScroll.verticalScrollbar.value, target, 0.2f);
			yield return null;
		}
		sliding = false;
		yield return null;
	}
}
