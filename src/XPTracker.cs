/*
 * Shows experience on a UI slider and animates it up whenever Cashier.MoneySpent fires, moving to
 * the next level when the slider reaches the current threshold. Non-passive instances load and
 * save level and XP in PlayerPrefs, raise the level events and log to Analytics; passive instances
 * only mirror the shared static values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class XPTracker : MonoBehaviour {

	public Text label;
	private Slider mySlider;


	/// <summary>
	/// Each entry is the slider maximum for the level at that index.
	/// </summary>
	int[] xpStructure = {50, 160, 400, 450, 700, 90000};


	public Text labelDrop;

	/// <summary>
	/// Static, so a passive instance shows whatever a non-passive one loaded or saved.
	/// </summary>
	public static int levelID;
	public static int currentXP;

	public bool passive;


	public delegate void XPMessage (int levelID);

	public static event XPMessage XPLevelReached;
	public static event XPMessage XPNewLevel;

	void Awake()
	{
		
		if (!passive)
		{
			levelID = PlayerPrefs.GetInt ("LevelID");
			currentXP = PlayerPrefs.GetInt ("CurrentXP");
		}

	}


	void Start () {
		mySlider = GetComponent<Slider>();
		label.text = "Level " + ( levelID+1).ToString();
		mySlider.maxValue = xpStructure[levelID];
		mySlider.value = currentXP;

		if (!passive && XPLevelReached != null)
		{
			XPLevelReached(levelID);
		}

	}

	void OnEnable()
	{
		Cashier.MoneySpent += AddExperience;
	}

	void OnDisable()
	{
		Cashier.MoneySpent -= AddExperience;
	}



	void AddExperience(int amount)
	{
		// Counts from the slider's shown value, not from currentXP.
		StartCoroutine (XPSlide ((int)mySlider.value, (int)mySlider.value + amount));
	}


	IEnumerator XPSlide (int startAmount, int endAmount)
	{
		int currentStructureMax = xpStructure [levelID];

		float startTime = Time.time;
		float timeFactor = 0;

		while (timeFactor < 1)
		{
			// Doubling elapsed time makes the fill last half a second.
			timeFactor = (Time.time - startTime) * 2;
			mySlider.value = Mathf.Lerp (startAmount, endAmount, timeFactor);
			yield return null;
		}



		if (!passive)
		{
			// Logs level 1 on the very first XP gain.
			if (levelID == 0 && currentXP == 0)
			{
				LogCurretnLevelToAnalytics ();
			}
			currentXP = (int)mySlider.value;
		}
				

		// At most one level per animation; the slider then restarts from 0, e.g. threshold 50 at
		// level 0 moves to level 1 with maximum 160.
		if (mySlider.value >= currentStructureMax)
		{
			
			if (!passive)
			{
				levelID ++;
				LogCurretnLevelToAnalytics ();

				PlayerPrefs.SetInt ("LevelID", levelID);

				labelDrop.text = "Level " + (levelID+1).ToString();
				labelDrop.gameObject.SetActive (true);

				
				if (XPNewLevel != null)
				{
					XPNewLevel(levelID);
				}
				
			}

			label.text = "Level " + ( levelID+1).ToString();

			mySlider.value = 0;
			mySlider.maxValue = xpStructure[levelID];

		}

		if (!passive)
		{
			PlayerPrefs.SetInt ("CurrentXP", (int)mySlider.value);
			currentXP = (int)mySlider.value;
		}
	
		yield return null;

	}

	void LogCurretnLevelToAnalytics()
	{
		Analytics.CustomEvent ("newLevel", 
			new Dictionary <string, object>
			{
				{"levelID", (levelID + 1)},

			}
		);
	}


}
