/*
 * Forwards clicks as InfoButtonPush with the toInfo flag. It destroys its own object as soon as
 * scratching starts or the buy screen appears.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InfoButton : MonoBehaviour, IPointerClickHandler {

	public delegate void InfoAction(bool infoON);
	public static event InfoAction InfoButtonPush;

	public bool toInfo;

	void OnEnable() {
		ScratchTracker.onScratchStart += FadeOutButton;
		BuyCoins.BuyScreenAppear += FadeOutButton;
	}
	
	void OnDisable() {
		ScratchTracker.onScratchStart -= FadeOutButton;
		BuyCoins.BuyScreenAppear -= FadeOutButton;
	}

	/// <summary>
	/// Destroyed rather than hidden, so this instance never comes back.
	/// </summary>
	void FadeOutButton() {
		Destroy (this.gameObject);
	}

	public void OnPointerClick (PointerEventData data) {
		AudioFXManager.instance.ButtonClick ();

		if (InfoButtonPush != null) {
			InfoButtonPush (toInfo);
		}
	}
}
