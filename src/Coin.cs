/*
 * Shows the coin sprite when the instant-scratch button raises InstaPush, listening only while
 * this object is enabled.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	SpriteRenderer mySprite;

	void Start() {
		mySprite = GetComponent<SpriteRenderer> ();
	}

    void OnEnable()
    {
        InstaScratchButton.InstaPush += ActivateCoin;
    }

    void OnDisable()
    {
        InstaScratchButton.InstaPush -= ActivateCoin;
    }

	void ActivateCoin() {
		mySprite.enabled = true;
	}

	void DeactivateCoin() {
		mySprite.enabled = false;
	}
}
