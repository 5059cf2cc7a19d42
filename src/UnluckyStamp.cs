/*
 * Saves its anchored position at start and restores it every time it is disabled.
 */
using UnityEngine;

public class UnluckyStamp : MonoBehaviour {

	RectTransform myRect;
	Vector2 startPos;

	void Start () {
		myRect = GetComponent<RectTransform> ();
		startPos = myRect.anchoredPosition;
	}

	void OnDisable () {
		myRect.anchoredPosition = startPos;
	}
}
