/*
 * Owns the coin balance, which is kept in a static field, saved under the PlayerPrefs key Balance
 * after every change, and shown in this object's Text. Game events add winnings, bonuses and ad
 * rewards, or deduct the current bet when scratching starts. UpdateMoneyTabel counts each change
 * up or down on screen with particles and, outside quiet mode, a sound per step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;



public class Cashier : MonoBehaviour {
    public ParticleSystem myParticles;
    public delegate void MoneyAction(int amount);

    public static event MoneyAction MoneySpent;
    private static int balance;
    bool quietMode = true;
    AudioSource myAudio;
    Text myText;
	// Use this for initialization
    void Awake()
    {
        GetBalance();
    }

	void Start () {
        
        myAudio = GetComponent<AudioSource>();
        myText = GetComponent<Text>();
        UpdateText();
	}

    void OnEnable()
    {
        ScratchTracker.onScratchStart += DeductOnScratchStart;
        WonMessage.WonPrizeNotifier += AddOnWin;
        DailyBonus.DailyBonusAdded += AddBonus;
        BuyCoins.AdVideoWatched += AddBonus;
        LevelButton.LevelLoad += GoLoud;
        TicketSpowner.EndOfSponwing += GoQuiet;
        Wheel.WinBonus += AddOnWin;
    }

    void OnDisable()
    {
        ScratchTracker.onScratchStart -= DeductOnScratchStart;
        WonMessage.WonPrizeNotifier -= AddOnWin;
        DailyBonus.DailyBonusAdded -= AddBonus;
        BuyCoins.AdVideoWatched -= AddBonus;
        LevelButton.LevelLoad -= GoLoud;
        TicketSpowner.EndOfSponwing -= GoQuiet;
        Wheel.WinBonus -= AddOnWin;
    }

    void GoLoud(int levelID)
    {
        quietMode = false;
    }

    void GoQuiet()
    {
        quietMode = true;
    }

    void AddBonus(int amount)
    {
        StartCoroutine(UpdateMoneyTabel(balance, balance + amount, 0.5f));
        balance += amount;
        PlayerPrefs.SetInt("Balance", balance);
        UpdateText();
    }

    void UpdateText()
    {
        myText.text = balance.ToString();
    }

    public static bool IsEnoughMoney()
    {
        return balance >= BetButton.currentBet;
    }

    void GetBalance()
    {
        balance = PlayerPrefs.GetInt("Balance");
        // GetInt returns 0 when the key is absent, so a first run starts with 100; a stored
        // balance of exactly 0 also loads as 100.
        if (balance == 0)
        {
            balance = 100;
        }
    }

    void DeductOnScratchStart()
    {
        balance -= BetButton.currentBet;
        StartCoroutine(UpdateMoneyTabel(balance + BetButton.currentBet, balance, 0.5f));
        if (MoneySpent != null) MoneySpent(BetButton.currentBet);
        PlayerPrefs.SetInt("Balance", balance);
    }

    void AddOnWin(int amount)
    {
        // Unlike AddBonus, this leaves the final figure on screen to the animation.
        StartCoroutine(UpdateMoneyTabel(balance, balance + amount, 1));
        balance += amount;
        PlayerPrefs.SetInt("Balance", balance);      
    }

    IEnumerator UpdateMoneyTabel(int oldSum, int newSum, float seconds)
    {


        if (oldSum>newSum) myAudio.volume = 0.1f;
            else myAudio.volume = 1f;
        
        float startTime = Time.time;
        float timeFactor = 0;
        myParticles.emissionRate = 30;
        // One step per coin, so 10 coins over 0.5 s wait 0.05 s between steps.
        WaitForSeconds wait = new WaitForSeconds(seconds / Mathf.Abs(oldSum - newSum));
        
        while (timeFactor < 1)
        {
            // Computed before the text update, so the last pass has timeFactor of at least 1, and
            // Lerp, which clamps, writes newSum exactly. Going from 100 to 95 over 0.5 s shows
            // 100, 99 and so on down to 95.
            timeFactor = (Time.time - startTime) / seconds;
            if (!quietMode) myAudio.Play();
            myText.text = ((int)Mathf.Lerp(oldSum, newSum, timeFactor)).ToString();
            yield return wait;
        }
        UpdateText();
        myParticles.emissionRate = 0;
    }
}
