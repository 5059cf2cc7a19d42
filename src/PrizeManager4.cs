/*
 * Deals a number-match card. Five distinct winning numbers fill the first five Spot children and
 * the remaining spots get distinct player numbers, all from 1 to 99. Each player number equal to a
 * winning number flags both icons to glow, and the match count becomes the prize sent after
 * scratching.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrizeManager4 : PrizeManager {

	public GameObject icon;
	public int[] winninNumbers = new int[5];
	public List<int> myNumbers = new List<int>();
	public Dictionary<int,GameObject> myWinningGameObjects = new Dictionary<int, GameObject>();
	private int[] winStructure = new int[] {0,1,2,3,4,5};
	private int winAmount;
	private string choosen = string.Empty;

	void Start () {
		// generate 5 winning numbers
		for(int i = 0; i < winninNumbers.Length; i++){ winninNumbers[i] = PushWinningNumber (); }
			
		int spotIndex = 0;
		int counter = 0;
		foreach (Transform spot in transform) {
			if (spot.tag == "Spot") {
				GameObject newIcon = Instantiate (icon, spot.position, spot.rotation) as GameObject;
				newIcon.transform.SetParent(transform);
				newIcon.transform.localScale = Vector3.one;
				if (spotIndex < 5) { // generate 5 winning number icons with index 0-4
					newIcon.name = winninNumbers [spotIndex].ToString();
					// Keyed by number so a later player match can find its winning icon.
					myWinningGameObjects.Add (winninNumbers [spotIndex], newIcon);
					newIcon.GetComponentInChildren<Text>().text = newIcon.name;
				} else { // generate 4 more of my numbers icon
					int myNewNumber = PushMyNewNumber ();
					newIcon.name = myNewNumber.ToString();
					newIcon.GetComponentInChildren<Text>().text = newIcon.name; 
					// Player numbers are unique, so each winning number matches at most once and
					// counter stays within 0 to 5.
					if (System.Array.IndexOf (winninNumbers, myNewNumber) > -1) {
						newIcon.GetComponent<IconPic> ().isWinning = true;
						// make the matched icon glow
						myWinningGameObjects[myNewNumber].GetComponent<IconPic>().isWinning = true;
						counter++;
					}
				}
				Destroy (spot.gameObject);
				spotIndex++; 
			}
		}

		// winStructure maps the match count straight to the prize, so three matches pay 3.
		winAmount = winStructure [counter];  
		if (winAmount == 0) {
			choosen = "lost";
		} else {
			choosen = "win";
		}
	}

	// recursively pick a new non existing winning number and return it
	int PushWinningNumber(){
		// Integer Random.Range excludes 100, so values run 1 to 99; a repeat draws again.
		int rnd = Random.Range (1, 100);
		if (System.Array.IndexOf (winninNumbers, rnd) > -1) {        
			return PushWinningNumber ();
		} 
		return rnd;
	}

	// recursively push a new non existing my number into collection and return it
	int PushMyNewNumber(){
		// Recording the number in myNumbers is what lets later draws avoid repeats.
		int rnd = Random.Range (1, 100);
		if (myNumbers.IndexOf (rnd) > -1) {              
			return PushMyNewNumber ();
		}
		// push new number
		myNumbers.Add (rnd);
		return rnd;
	}

	// listen to events
	void OnEnable () { ScratchTracker.onScratchDone += DefinePrizes; }
	void OnDisable () { ScratchTracker.onScratchDone -= DefinePrizes; }

	void DefinePrizes(){
		OnPrizeMessage (winAmount);
		OnPrizeIconNotifier (choosen);
	}
}
