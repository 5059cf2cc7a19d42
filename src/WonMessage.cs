/*
 * SetMultiplier shows the multiplier and the bet times that multiplier. CountMoney raises
 * WonPrizeNotifier with the same amount, recomputed from the current bet. EndMessage raises
 * DismissDialog and hides the object, and disabling zeroes its scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class WonMessage : MonoBehaviour {

	public Text myMultiplier, myAmount;

	int multiplier;

	public delegate void WonAction();
	public static event WonAction DismissDialog;

	public delegate void WonPrize(int amount);
	public static event WonPrize WonPrizeNotifier;

	void SetMultiplier(int mul) {
		multiplier = mul;
		myMultiplier.text = "x" + mul.ToString ();
		myAmount.text = (BetButton.currentBet * mul).ToString ();
	}

	void OnDisable () {
		GetComponent<RectTransform> ().localScale = Vector3.zero;
	}

	void CountMoney () {
		if (WonPrizeNotifier != null) {
			WonPrizeNotifier (multiplier * BetButton.currentBet);
		}
	}

	void EndMessage() {
		if (DismissDialog != null) {
			DismissDialog ();
		}
		gameObject.SetActive (false);
	}
}
