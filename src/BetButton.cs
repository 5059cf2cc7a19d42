/*
 * Cycles through the bet amounts allowed for the loaded level and publishes the chosen one in the
 * static currentBet. Cashier reads that value for the balance check and for the deduction. The
 * button is locked from the start of scratching until the next ticket is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BetButton : MonoBehaviour, IPointerClickHandler {
    public delegate void BetAction(int amount);
    public static event BetAction BetButtonPress;
    public static int currentBet = 0; 
    public Text label;
    int[] betStructure;
    Button myButton;
    
	// Use this for initialization
	void Start () {
        myButton = GetComponent<Button>();
	}

    void OnEnable()
    {
        ScratchTracker.onScratchStart += FadeOutButton;
        ScratchTracker.onScratchReady += FadeInButton;
        LevelButton.LevelLoad += LoadStructure;
    }

    void OnDisable()
    {
        ScratchTracker.onScratchStart -= FadeOutButton;
        ScratchTracker.onScratchReady -= FadeInButton;
        LevelButton.LevelLoad -= LoadStructure;
    }

    void FadeOutButton()
    {
        myButton.interactable = false;
    }

    void FadeInButton()
    {
        myButton.interactable = true;
    }
    void SetLabel()
    {
        label.text = "$" + currentBet.ToString();
    }

    void LoadStructure(int levelID)
    {
        betStructure = new int[SetupSettings.GetLevelBetStructure(levelID).Length];
        System.Array.Copy(SetupSettings.GetLevelBetStructure(levelID), betStructure, 
                          SetupSettings.GetLevelBetStructure(levelID).Length);
        // Rotating left Length - 1 times equals one rotation to the right, so the last entry
        // starts in front. For level 1, {1, 2, 5}, the bet is 5 after loading, and clicks then
        // give 1, 2, 5, 1.
        for (int i = 1; i < betStructure.Length; i++)
        {
            shiftBetLeft();
        }
        
        currentBet = betStructure[0];
        SetLabel();
    }

    void shiftBetLeft()
    {
        // Moves the first entry to the end in a new array; with a single entry the bet never
        // changes.
        int[] tempA = new int[betStructure.Length];
        System.Array.Copy(betStructure, 1, tempA, 0, betStructure.Length - 1);
        tempA[betStructure.Length - 1] = betStructure[0];
        betStructure = tempA;
    }

    public void OnPointerClick(PointerEventData data)
    {
        if (myButton.interactable == false){
            return;
        }
         
        shiftBetLeft();
        
        // Set the bet label
        currentBet = betStructure[0];
        SetLabel();
        
        // Set the value for the current game
        if (BetButtonPress != null)
        {
            BetButtonPress(currentBet);
        }
        
    }
}
