/*
 * Deals a card-sum game against a dealer. Start draws a prize from 0 to 8, then builds four player
 * totals where each total above the dealer is worth 2 and a tie worth 1. Each total appears as a
 * random pair of faces adding up to it, with the first Spot child as the dealer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PrizeManager5 : PrizeManager {

	public GameObject dealerIcon;
	public GameObject icon;
	public int[] winningNumbers;
	private Dictionary<string, int> cards;
	private Dictionary<int, List<string>> combinations;
	private string choosen;
	private int winAmount;



	public PrizeManager5(){
		winningNumbers = new int[4];
		cards = new Dictionary<string, int>{
			{"2", 2},
			{"3", 3},
			{"4", 4},
			{"5", 5},
			{"6", 6}, 
			{"7", 7}, 
			{"8", 8}, 
			{"9", 9}, 
			{"10", 10}, 
			{"J", 10}, 
			{"Q", 10}, 
			{"K", 10}, 
			{"A", 11}, 
		};

		combinations = new Dictionary<int, List<string>> (); 
		choosen = "lost";
	}

	void Start () {
		// Two card values run 2 to 11, so sums span 4 to 22; each list holds every ordered face
		// pair with that sum, such as K 9 and 9 K under 19.
		for (int i = 4; i <= 22; i++) {
			combinations.Add (i, new List<string> ());
		}
		foreach (KeyValuePair<string, int> card1 in cards) {
			foreach (KeyValuePair<string, int> card2 in cards) {
				combinations [card1.Value + card2.Value].Add (card1.Key+" "+card2.Key);
			}
		}

		// Out of 1000: 2 for 180, 1 for 220, 4 for 35, 3 for 30, 6 for 8, 5 for 7, 8 for 3, 7 for
		// 2; the other 515 leave winAmount at 0.
		int randomPrize = Random.Range(0, 1000);
		if (randomPrize < 180) {
			winAmount = 2;
		} else if (randomPrize < 400) {
			winAmount = 1;
		} else if (randomPrize < 435) {
			winAmount = 4;
		} else if (randomPrize < 465) {
			winAmount = 3;
		} else if (randomPrize < 473) {
			winAmount = 6;
		} else if (randomPrize < 480) {
			winAmount = 5;
		} else if (randomPrize < 483) {
			winAmount = 8;
		} else if (randomPrize < 485) {
			winAmount = 7;
		}

		Debug.Log (winAmount);

		if (winAmount > 0) {
			choosen = "win";
		}

		// The dealer total falls from 16 - winAmount to 20 - winAmount, leaving room above it for
		// beating totals.
		int dealerAtouCard = Random.Range(21-winAmount-5,21-winAmount);
		Debug.Log("Win rest: "+(winAmount % 2));
		// An odd prize needs one tie, so the last slot takes the dealer total and the loop below
		// skips it.
		if (winAmount % 2 == 1) {
			winningNumbers [winningNumbers.Length - 1] = dealerAtouCard;
		}
		Debug.Log ("winninNumbers length: "+ winningNumbers.Length);
		Debug.Log ("winninNumbers length cropped: "+ (winningNumbers.Length - (winAmount % 2)));
		// The first winAmount / 2 slots beat the dealer and the rest sit at least two below;
		// winAmount 5 with dealer 15 gives two totals from 16 to 20, one 15 and one from 4 to 13.
		for (int i = 0; i < winningNumbers.Length-(winAmount%2); i++) {
			if (i < Mathf.Floor(winAmount / 2)) {
				winningNumbers [i] = Random.Range (dealerAtouCard + 1, 21);
			} else {
				winningNumbers [i] = Random.Range (4, dealerAtouCard - 1);
			} 
			Debug.Log ("Winning number #" + i + ": " + winningNumbers [i]);
		}

		// shuffle in random order
		winningNumbers = winningNumbers.OrderBy(x => Random.value).ToArray();

		int index = 0;
		foreach (Transform spot in transform) {
			if (spot.tag == "Spot") {
				GameObject newIcon;
				if (index == 0) {
					newIcon = Instantiate (dealerIcon, spot.position, spot.rotation) as GameObject;
					newIcon.name = combinations [dealerAtouCard] [Random.Range (0, combinations [dealerAtouCard].Count)];
					Debug.Log ("Dealer number: " + dealerAtouCard);
				} else {
					newIcon = Instantiate (icon, spot.position, spot.rotation) as GameObject;
					string[] combination = combinations [winningNumbers [index - 1]].ToArray ();
					newIcon.name = combination [Random.Range (0, combination.Length)];
					// Ties also count as winning icons.
					if (winningNumbers [index - 1] >= dealerAtouCard) {
						newIcon.GetComponent<IconPic> ().isWinning = true;
					}
				}
				newIcon.transform.SetParent (transform);
				newIcon.transform.localScale = Vector3.one;
				int splitChar = 0;
				// Each Text child shows one face from the space-separated name, in child order.
				foreach (Text digit in newIcon.GetComponentsInChildren<Text>()) {
					digit.text = newIcon.name.Split (' ')[splitChar];
					splitChar ++;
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
