/*
 * Deactivates its own GameObject when DisableMe is called.
 */
using UnityEngine;

public class LabelDrop : MonoBehaviour {

	void DisableMe() {
		gameObject.SetActive (false);
	}
}
