/*
 * Deals a 3 by 3 vegetable grid. Start fills each Spot child with a random icon prefab, then
 * scores all three rows, three columns and both diagonals. A line of three equal names adds that
 * name's value from winStructure and flags its icons to glow; lines add up, so a cell can count
 * more than once. The sum and a win or lost name are sent when scratching ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizeManager3 : PrizeManager {

	public GameObject[] icons;

	private GameObject[,] cardIcon;
	private Dictionary<string, int> winStructure;
	private string choosen;
	private int winAmount;

	/// <summary>
	/// Built in the constructor so the grid and payout table exist before Start; winStructure keys
	/// must equal the icon prefab names, because scoring looks them up by name.
	/// </summary>
	public PrizeManager3(){
		cardIcon = new GameObject [3, 3];

		winStructure = new Dictionary<string, int> () {
			{"carrot", 2},
			{"mushroom", 3},
			{"corn", 2},
			{"cabbage", 5}, 
			{"tomato", 2}, 
			{"peper", 10}
		};

		choosen = string.Empty;
	}

	void Start () {
		int k = 0;
		for (int i = 0; i < 3; i++) { 
			for (int j = 0; j < 3; j++) {
				// Child k maps to row i and column j, so the first nine children fill the grid row
				// by row.
				Transform spot = transform.GetChild (k);
				if (spot.tag == "Spot") {
					// The clamp caps the index at 6, so at most the first seven prefabs are drawn.
					cardIcon[i,j] = icons [Mathf.Clamp(Random.Range (0, icons.Length), 0, 6)];
					GameObject newIcon = Instantiate (cardIcon[i,j], spot.position, spot.rotation) as GameObject;
					newIcon.transform.SetParent(transform);
					newIcon.transform.localScale = Vector3.one;
					// Dropping the (Clone) suffix lets the name match winStructure keys and the
					// names of the other cells.
					newIcon.name = cardIcon[i,j].name;
					cardIcon[i,j] = newIcon;
					Destroy (spot.gameObject);
				}
				k++;
			}
		}

		// check win lines
		winAmount = 0;
		// - horisontal
		if (cardIcon[0,0].name == cardIcon[0,1].name && cardIcon[0,0].name == cardIcon[0,2].name) {
			cardIcon [0, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [0, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [0, 2].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [0, 0].name];
		}
		if (cardIcon[1,0].name == cardIcon[1,1].name && cardIcon[1,0].name == cardIcon[1,2].name) {
			cardIcon [1, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 2].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [1, 0].name];
		}
		if (cardIcon[2,0].name == cardIcon[2,1].name && cardIcon[2,0].name == cardIcon[2,2].name) {
			cardIcon [2, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [2, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [2, 2].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [2, 0].name];
		}

		// - vertikal
		if (cardIcon[0,0].name == cardIcon[1,0].name && cardIcon[0,0].name == cardIcon[2,0].name) {
			cardIcon [0, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [2, 0].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [0, 0].name];
		}
		if (cardIcon[0,1].name == cardIcon[1,1].name && cardIcon[0,1].name == cardIcon[2,1].name) {
			cardIcon [0, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [2, 1].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [0, 1].name];
		}
		if (cardIcon[0,2].name == cardIcon[1,2].name && cardIcon[0,2].name == cardIcon[2,2].name) {
			cardIcon [0, 2].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 2].GetComponent<IconPic> ().isWinning = true;
			cardIcon [2, 2].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [0, 2].name];
		}

		// - diagonal
		if (cardIcon[0,0].name == cardIcon[1,1].name && cardIcon[0,0].name == cardIcon[2,2].name) {
			cardIcon [0, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [2, 2].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [0, 0].name];
		}
		if (cardIcon[2,0].name == cardIcon[1,1].name && cardIcon[2,0].name == cardIcon[0,2].name) {
			cardIcon [2, 0].GetComponent<IconPic> ().isWinning = true;
			cardIcon [1, 1].GetComponent<IconPic> ().isWinning = true;
			cardIcon [0, 2].GetComponent<IconPic> ().isWinning = true;
			winAmount += winStructure [cardIcon [2, 0].name];
		}
		// Any completed line makes the card a win; the summed value is sent as the prize.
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
