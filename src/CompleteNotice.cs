/*
 * Shows a dark panel with white text when back is pressed while a level is loaded, holds it two
 * seconds, then fades both to transparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CompleteNotice : MonoBehaviour {
	public Image panel;
	public Text text;

	bool loaded;

	void OnEnable() {
		BackButton.GUIBackFalseAttempt += PopNotice;
		LevelButton.LevelLoad += LoadLevelGUI;
        TicketSpowner.EndOfSponwing += UnloadLevelGUI;
    }

	void OnDisable() {
        BackButton.GUIBackFalseAttempt -= PopNotice;
        LevelButton.LevelLoad -= LoadLevelGUI;
        TicketSpowner.EndOfSponwing -= UnloadLevelGUI;
	}

	void LoadLevelGUI(int levelID) {
		loaded = true;
	}

	void UnloadLevelGUI() {
		loaded = false;
	}


	void PopNotice() {
		if (loaded) {
			// Restarting resets the two-second hold on repeated presses instead of running
			// overlapping fades.
			StopAllCoroutines ();
			StartCoroutine (Fade ());
		}
	}

	IEnumerator Fade() {
		Color panelColor = Color.black;
		panelColor.a = 0.8f;
		panel.color = panelColor;
		Color textColor = Color.white;
		text.color = textColor;

		yield return new WaitForSeconds (2f);

		panelColor.a = 0f;
		textColor.a = 0f;
		float startTime = Time.time;
		float timeFactor = 0f;

		while (timeFactor < 1f) {
			timeFactor = (Time.time - startTime) * 1f;
			// Factor grows from 0 to 1 over one second; lerping from the current color each frame,
			// it ends fully transparent.
			panel.color = Color.Lerp (panel.color, panelColor, timeFactor);
			text.color = Color.Lerp (text.color, textColor, timeFactor);
			yield return null;
		}
	}
}
