/*
 * Deals a dice card of eight dice in adjacent pairs. Each die is shown on a Spot child and scored
 * against its partner, and the resulting multiplier and win or lost name are sent when scratching
 * ends.
 */
using UnityEngine;

public class PrizeManager2 : PrizeManager {

	public GameObject[] icons;

	private int[] cardNumbers = new int[8];
	private int winAmount;
	private string choosen = string.Empty;

	void Start () {
		winAmount = 1;

		for (int i = 0; i < cardNumbers.Length; i++) {
			cardNumbers [i] = Mathf.Clamp (Random.Range (1, 7), 1, 6);
		}

		int index = 0;
		int nearIndex = 0; 
		foreach (Transform spot in transform) {
			if (spot.tag == "Spot") {
				GameObject newIcon = Instantiate (icons[cardNumbers[index]-1], spot.position, spot.rotation) as GameObject;
				newIcon.transform.SetParent(transform);
				newIcon.transform.localScale = Vector3.one;
				Destroy (spot.gameObject);

				// Spots pair as 0-1, 2-3 and so on; a pair summing 7 doubles once, through its
				// lower index, while 3 or 11 zeroes the total, so two sevens give 1, 2, 4.
				if (index % 2 == 0) {
					nearIndex = index + 1;
				} else {
					nearIndex = index - 1;
				}

				switch (cardNumbers[index]+cardNumbers[nearIndex]) {
					case 7:
					if (index < nearIndex) {
						winAmount *= 2;
					} 
					newIcon.GetComponent<IconPic> ().isWinning = true;
					break;
					case 11:
					winAmount *= 0;
					newIcon.GetComponent<IconPic> ().isBurner = true;
					break;
					case 3:
					winAmount *= 0;
					newIcon.GetComponent<IconPic> ().isBurner = true;
					break;
					default:
					break;
				}
				index++; 
			}
		}
		// An untouched 1 means no pair made seven, so it counts as a loss.
		if (winAmount == 1) {
			winAmount = 0;
		}

		if (winAmount == 0) {
			choosen = "lost";
		} else {
			choosen = "win";
		}
	}

	// listen to events
	void OnEnable () { ScratchTracker.onScratchDone += DefinePrizes; }
	void OnDisable () { ScratchTracker.onScratchDone -= DefinePrizes; }

	void DefinePrizes(){
		OnPrizeMessage (winAmount);
		OnPrizeIconNotifier (choosen);
	}
}
