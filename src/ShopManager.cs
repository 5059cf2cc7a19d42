/*
 * Activates its first child whenever ScratchTracker or InstaScratchButton raises NeedMoney.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {

	void OnEnable() {
		ScratchTracker.NeedMoney += NeedMoney;
		InstaScratchButton.NeedMoney += NeedMoney;
	}

	void OnDisable() {
		ScratchTracker.NeedMoney -= NeedMoney;
		InstaScratchButton.NeedMoney -= NeedMoney;
	}

	public void NeedMoney() {
		// GetChild(0) needs at least one child to exist.
		transform.GetChild (0).gameObject.SetActive (true);
	}
}
