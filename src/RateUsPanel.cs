/*
 * Hides its own panel object when DisableMe is called.
 */
using UnityEngine;

public class RateUsPanel : MonoBehaviour {

	public void DisableMe() {
		gameObject.SetActive (false);
	}
}
