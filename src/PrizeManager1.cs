/*
 * Deals a fruit-machine card. Start picks one prize symbol by weighted draw, places it three times
 * among six icons padded with other symbols, shuffles them, and puts one instantiated icon on each
 * Spot child in child order. When scratching ends, DefinePrizes sends that symbol's prize and its
 * key, which makes icons of that symbol glow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PrizeManager1 : PrizeManager {

	public GameObject sevenIcon;
	public GameObject barIcon;
	public GameObject cherryIcon;
	public GameObject melonIcon;
	public GameObject leamonIcon;
	public GameObject plumIcon;
	public GameObject orangeIcon;
	public GameObject bananaIcon;
	public GameObject bigWinIcon;
	private  GameObject[] cardIcons = new GameObject[6];
	private  GameObject[] notWinningIcons;
	private Dictionary<string,GameObject> allIcons;
	private Dictionary<string,int> allPrizes;
	private string choosen = string.Empty;

	void Start () {
		allIcons = new Dictionary<string, GameObject> () {
			{ "seven", sevenIcon},
			{ "bar", barIcon},
			{ "cherry", cherryIcon},
			{ "melon", melonIcon},
			{ "leamon", leamonIcon},
			{ "plum", plumIcon},
			{ "orange", orangeIcon},
			{ "banana", bananaIcon},
			{ "bigwin", bigWinIcon}
		};

		allPrizes = new Dictionary<string, int> () {
			{ "seven", 100},
			{ "bigwin", 50},
			{ "bar", 30},
			{ "cherry", 20},
			{ "melon", 12},
			{ "leamon", 8},
			{ "plum", 5},
			{ "orange", 3},
			{ "banana", 2},
			{ "none", 0}
		};

		// Weights out of 1000: seven 1, bigwin 1, bar 2, cherry 4, melon 8, leamon 12, plum 20,
		// orange 50, banana 108; the other 794 draws give none, which pays 0.
		int random = Random.Range (0, 1000);
		if (random < 1) {
			choosen = "seven";
		} else if (random < 2) {
			choosen = "bigwin";
		} else if (random < 4) {
			choosen = "bar";
		} else if (random < 8) {
			choosen = "cherry";
		} else if (random < 16) {
			choosen = "melon";
		} else if (random < 28) {
			choosen = "leamon";
		} else if (random < 48) {
			choosen = "plum";
		} else if (random < 98) {
			choosen = "orange";
		} else if (random < 206) {
			choosen = "banana";
		} else {
			choosen = "none";
		}

		// fill and shuffle with not winning icons
		notWinningIcons = (
			from pair in allIcons where pair.Key != choosen select pair.Value).
			OrderBy(x => Random.value).ToArray();
 
		// fill with winning icons
		int k = 3;
		// With no prize, all six slots take other symbols starting from index 0.
		if (choosen == "none") {
			k = 0;
		} else {
			for (int i = 0; i < 3; i++) {
				cardIcons [i] = allIcons [choosen];
			}
		}

		// fill with not winning icons
		for (int i = 0; i < notWinningIcons.Length; i++) { 
			// Random.Range(1, 3) is redrawn on every test, so j = 0 always passes and j = 1 passes
			// half the time: each other symbol lands once or twice, writes past index 5 are
			// dropped, and no losing symbol ever makes a triple.
			for (int j = 0; j < Random.Range (1, 3); j++) {
				if (k < cardIcons.Length) {
					cardIcons [k] = notWinningIcons [i];
				}
				k++; 
			}
		}

		// shuffle all card icons
		cardIcons = cardIcons.OrderBy(x => Random.value).ToArray();

		k = 0;
		foreach (Transform spot in transform) {
			if (spot.tag == "Spot") {
				GameObject newCard = Instantiate (cardIcons [k], spot.position, spot.rotation) as GameObject;
				newCard.transform.SetParent(transform);
				newCard.transform.localScale = Vector3.one;
				Destroy (spot.gameObject);
				k++;
			}
		}
	}

	// listen to events
	void OnEnable () { ScratchTracker.onScratchDone += DefinePrizes; }
	void OnDisable () { ScratchTracker.onScratchDone -= DefinePrizes; }

	void DefinePrizes(){
		OnPrizeMessage (allPrizes [choosen]);
		OnPrizeIconNotifier (choosen);
	}
}
