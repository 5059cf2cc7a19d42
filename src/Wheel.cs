/*
 * Spins on each enable from a random angle and slows to a stop. It then maps the final angle to a
 * prize, raises WinBonus when the prize is nonzero, waits, and raises BonusAdded with 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wheel : MonoBehaviour {

	public delegate void WinMessage(int amount);
	public static event WinMessage WinBonus;
	public static event WinMessage BonusAdded;

	void OnEnable() {
		StartCoroutine (Rotate());
	}

	IEnumerator Rotate() {
		transform.Rotate (new Vector3(0, 0, Random.Range(0,360)));
		Vector3 speed = new Vector3(0, 0, -720f);
		// Starting at -720 degrees per second and gaining 100 per second, the spin lasts about 7.2
		// s and turns about 2592 degrees beyond the random start.
		while (speed.z < 0) {
			transform.Rotate(speed * Time.deltaTime);
			speed.z += 100*Time.deltaTime;
			yield return null;
		}
		int won = 0;
		if (transform.localRotation.eulerAngles.z > 330 || transform.localRotation.eulerAngles.z < 30) {
			won = 300;
		} else if (transform.localRotation.eulerAngles.z > 270) {
			won = 30;
		} else if (transform.localRotation.eulerAngles.z > 210) {
			won = 100;
		} else if (transform.localRotation.eulerAngles.z > 150) {
			won = 50;
		} else if (transform.localRotation.eulerAngles.z > 90) {
			won = 150;
		} else {
			won = 0;
		}

		if (won > 0) {
			if (WinBonus != null) {
				WinBonus (won);
			}
			yield return new WaitForSeconds (1f);
		}

		yield return new WaitForSeconds (1.5f);

		if (BonusAdded != null) {
			BonusAdded (0);
		}
	}
}
