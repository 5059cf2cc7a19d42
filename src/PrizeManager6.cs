/*
 * Deals a candy card. Start draws a prize and a candy count, scatters that many candy icons over
 * nine shuffled spots, and appends two bonus spots that show a 1X or 2X icon for the smallest
 * prizes. Every placed icon is flagged to glow, and the prize goes out when scratching ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PrizeManager6 : PrizeManager {

	public GameObject bonus1XIcon;
	public GameObject bonus2XIcon;
	public GameObject icon;
	private GameObject empty;
	private int candySpotsAmount = 9; 
	private int bonusAmount = 2;
	private int winningCandyAmount;
	private int winAmount;
	private List<GameObject> pattern = new List<GameObject>();
	private string choosen = "lost";

	void Start () {
		// defining win amount
		int randomPrize = Random.Range (0, 1000);
		// Out of 1000: 1, 2 and 3 for 100 each, 5 for 20, 8 for 10, 14 for 4, 21 for 2, 30 and 50
		// for 1 each; the other 662 pay 0 but still show two candies.
		if (randomPrize < 100) {
			winAmount = 1;
			winningCandyAmount = 2; 
		} else if (randomPrize < 200) {
			winAmount = 2;
			winningCandyAmount = 2; 
		} else if (randomPrize < 300) {
			winAmount = 3;
			winningCandyAmount = 3; 
		} else if (randomPrize < 320) {
			winAmount = 5;
			winningCandyAmount = 4;
		} else if (randomPrize < 330) { 
			winAmount = 8;
			winningCandyAmount = 5;
		} else if (randomPrize < 334) {
			winAmount = 14;
			winningCandyAmount = 6;
		} else if (randomPrize < 336) {
			winAmount = 21;
			winningCandyAmount = 7;
		} else if (randomPrize < 337) {
			winAmount = 30;
			winningCandyAmount = 8;
		} else if (randomPrize < 338) {
			winAmount = 50;
			winningCandyAmount = 9;
		} else {
			winningCandyAmount = 2;
		}

		if (winAmount > 0) {
			choosen = "win";
		}

		// prepare icons for spots
		for(int i = 0; i < candySpotsAmount; i++) {
			if (i < winningCandyAmount) {
				pattern.Add (icon);
			} else {
				pattern.Add (null);
			}
		}
		// shuffle
		pattern = pattern.OrderBy(x => Random.value).ToList();

		// constract bonus spots
		switch (winAmount) {
		// Bonus entries are added after the shuffle, so they always fall on the tenth and eleventh
		// spots: prize 1 shows 1X on the last, prize 2 shows 2X on the tenth.
		case 1:
			pattern.Add (null);
			pattern.Add (bonus1XIcon);
			break;
		case 2:
			pattern.Add (bonus2XIcon);
			pattern.Add (null);
			break;
		default:
			pattern.Add (null);
			pattern.Add (null);
			break;
		}

		int index = 0;
		foreach (Transform spot in transform) {
			if (spot.tag == "Spot") {
				// The pattern holds eleven entries matched to Spot children in order; a null entry
				// leaves its spot blank once the placeholder is destroyed.
				if (pattern [index] != null) {
					pattern[index] = Instantiate (pattern [index], spot.position, spot.rotation) as GameObject;
					pattern [index].GetComponent<IconPic> ().isWinning = true;
					pattern[index].transform.SetParent(transform);
					pattern[index].transform.localScale = Vector3.one;
				} 
				Destroy (spot.gameObject);
				index++; 
			}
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
