/*
 * Each fact starts the scene on given prefs through GameTest and drives it only by taps, drags,
 * the Escape key and waiting. It then checks what the player would see: texts, sliders, sprites,
 * RectTransform positions and sounds. It also checks the console lines printed for notifications,
 * ads, analytics and opened URLs. The WaitUntil limits bound how long each animation or slide may
 * take.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of JOBS.md, each played through the scene as the player plays it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartLoadsProgressAndOpensLevelsUpToThePlayers()
    {
        Start(balance: 37, levelID: 2, xp: 12);
        Wait(1);
        Assert.Equal(37, Balance);
        // LevelID 2 is shown one-based as Level 3 with an XP need of 400, and joining value and
        // maxValue as text lets one assert check both.
        Assert.Equal("12/400", Find<Slider>("XPBar").value + "/" + Find<Slider>("XPBar").maxValue);
        Assert.Equal("Level 3", TextOf("XPLevel"));
        Assert.Equal("Level 1", TextOf("LevelLabel1"));
        Assert.Equal("BET: $1,$2,$5", TextOf("Bets1"));
        Assert.Equal("BET: $2,$4,$6,$9", TextOf("Bets4"));
        Assert.Equal("openButton", Find<Image>("ButtonImage3").sprite.name);
        Assert.Null(Find<Image>("ButtonImage4").sprite);
        // The list starts scrolled to the player's level; compared to one decimal place.
        Assert.Equal(0.6f, scene.levelList.verticalScrollbar.value, 1);
        // 259200 s is three days, 3 × 86400.
        Assert.Contains("LocalNotification #2 in 259200 s", output.ToString());

        // With today's bonus already taken, a zero balance still starts at 100.
        Start(balance: 0);
        Assert.Equal(100, Balance);
    }

    [Fact]
    public void DailyBonusIsPaidOnceADay()
    {
        // Restart without Start leaves the prefs empty, so the starting 100 and the daily 100 are
        // both paid: 100 + 100 = 200.
        Restart();
        Wait(1);
        Assert.Equal(200, Balance);
        Assert.Equal("100", TextOf("BonusAmount"));

        Restart();
        Wait(1);
        Assert.Equal(200, Balance);
        Assert.False(Shown("DailyBonus"));
    }

    [Fact]
    public void ChoosingALevelDealsItsTicket()
    {
        Start();
        // Start() leaves levelID 0, so Level3 is locked: no ticket is dealt and the level list
        // stays in place.
        Tap("Level3");
        Wait(3);
        Assert.False(TicketSpowner.currentTicket);
        Assert.Equal(0, Find<RectTransform>("LevelUI").anchoredPosition.x);

        Tap("Level1");
        // The bet starts at the level's highest, $5, and Back stays off during the slide.
        Assert.Equal("$5", TextOf("BetLabel"));
        Assert.False(On("BackButton"));
        Wait(3);
        Assert.Equal("Ticket1(Clone)", TicketSpowner.currentTicket.name);
        Assert.Equal(0, Find<RectTransform>("GameUI").anchoredPosition.x);
        Assert.Equal(-Screen.width, Find<RectTransform>("LevelUI").anchoredPosition.x);
        Assert.True(On("BackButton") && On("BetButton") && On("InstaScratch"));
    }

    [Fact]
    public void BetButtonCyclesTheLevelsBetsUntilScratching()
    {
        Start(balance: 100);
        Play(1);
        string bets = "";
        for (int i = 0; i < 4; i++)
        {
            Tap("BetButton");
            bets += TextOf("BetLabel");
        }
        // Four taps from $5 wrap round the three bets: $1, $2, $5, $1.
        Assert.Equal("$1$2$5$1", bets);

        // A partial stroke starts the ticket and locks the bet. Tap only needs the button on
        // screen, and a non-interactable button ignores the click, so the label stays $1.
        scene.Drag(0.3f, 0.4f, 0.6f, 0.4f);
        Wait(1);
        Assert.False(On("BetButton"));
        Tap("BetButton");
        Assert.Equal("$1", TextOf("BetLabel"));
    }

    [Fact]
    public void ScratchingByHandPaysTheBetAndAnnouncesThePrize()
    {
        Start(balance: 100);
        Play(1);
        scene.Drag(0.3f, 0.4f, 0.6f, 0.4f);
        Wait(1);
        // The $5 bet is taken on the first stroke, and the same 5 is added to XP.
        Assert.Equal(95, Balance);
        Assert.Equal(5, Find<Slider>("XPBar").value);
        Assert.False(On("BackButton") || On("BetButton"));
        Assert.False(Shown("Info") || Shown("InfoBack"));
        Assert.DoesNotContain("ticketPlayed", output.ToString());

        ScratchAll();
        Assert.Contains("ticketPlayed", output.ToString());
        Assert.Equal(95, PlayerPrefs.GetInt("Balance"));
    }

    [Fact]
    public void WinsArePaidAndLossesStampedThenTheNextTicketComes()
    {
        Start(balance: 1000, levelID: 5);
        Play(6);
        bool winSeen = false, lossSeen = false;
        for (int i = 0; i < 30 && !(winSeen && lossSeen); i++)
        {
            Ticket ticket = TicketSpowner.currentTicket;
            int before = Balance, bet = BetButton.currentBet;
            prize = -1;
            Tap("InstaScratch");
            WaitUntil(() => prize >= 0, 3);
            if (prize == 0)
            {
                WaitUntil(() => Shown("LostMessage"), 0.6f);
                WaitUntil(() => !Shown("LostMessage"), 1.1f);
                lossSeen = true;
            }
            else
            {
                Assert.Contains("Glow", Scene.Describe());
                WaitUntil(() => Shown("WonWindow"), 2.1f);
                Assert.Equal("x" + prize, TextOf("Multiplier"));
                Assert.Equal((bet * prize).ToString(), TextOf("Amount"));
                WaitUntil(() => !Shown("WonWindow"), 3.1f);
                // The bet is taken and bet × prize paid: 1000 − 5 + 5 × 3 = 1010 for a $5 bet and
                // a x3 prize.
                Assert.Equal(before - bet + bet * prize, Balance);
                winSeen = true;
            }
            // A destroyed ticket converts to false, so this waits for the old ticket to be gone
            // and a new one dealt.
            WaitUntil(() => !ticket && TicketSpowner.currentTicket, 0.6f);
            WaitUntil(() => On("InstaScratch"), 1.1f);
        }
        Assert.True(winSeen && lossSeen);
    }

    [Fact]
    public void InstaScratchShowsTheCoinAndCompletesTheTicket()
    {
        // The console output is kept across iterations, so each round looks for its own ticketID.
        for (int level = 1; level <= 6; level++)
        {
            Start(balance: 1000, levelID: 5);
            Play(level);
            Tap("InstaScratch");
            SpriteRenderer coin = TicketSpowner.currentTicket.GetComponentInChildren<Coin>().GetComponent<SpriteRenderer>();
            Assert.True(coin.enabled);
            Assert.False(On("InstaScratch"));
            WaitUntil(() => output.ToString().Contains("ticketPlayed ticketID=" + level), 2.5f);
            Assert.False(coin.enabled);
        }
    }

    [Fact]
    public void WithoutEnoughMoneyTheShopOpensAndNothingIsTaken()
    {
        // 3 is below level 1's opening $5 bet, so both a stroke and InstaScratch open the shop
        // instead of charging or adding XP.
        Start(balance: 3);
        Play(1);
        scene.Drag(0.3f, 0.4f, 0.6f, 0.4f);
        Wait(1);
        Assert.True(Shown("BuyCoins"));
        Assert.Equal(3, Balance);
        Assert.Equal(0, Find<Slider>("XPBar").value);
        Tap("CloseShop");

        Tap("InstaScratch");
        Wait(2);
        Assert.True(Shown("BuyCoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("Balance"));
    }

    [Fact]
    public void AWatchedAdPaysFiftyAndClosesTheShop()
    {
        Start(balance: 3);
        Play(1);
        Tap("InstaScratch");
        Assert.False(Shown("Info") || Shown("InfoBack"));
        Assert.True(On("WatchAd"));
        Tap("WatchAd");
        Wait(1);
        Assert.Equal(53, Balance);
        Assert.False(Shown("BuyCoins"));
    }

    [Fact]
    public void TheInfoSideTurnsTheTicketAndBlocksScratching()
    {
        Start(balance: 100);
        Play(1);
        Tap("Info");
        Assert.Equal("TurnCard", TicketSpowner.currentTicket.GetComponent<Animator>().lastTrigger);
        Assert.False(On("BackButton") || On("InstaScratch"));
        // A stroke over the turned ticket does not start it, so the balance keeps its 100.
        scene.Drag(0.3f, 0.4f, 0.6f, 0.4f);
        Wait(1);
        Assert.Equal(100, Balance);

        Tap("InfoBack");
        Assert.Equal("TurnCardBack", TicketSpowner.currentTicket.GetComponent<Animator>().lastTrigger);
        Assert.True(On("BackButton") && On("InstaScratch"));
    }

    [Fact]
    public void BackLeavesAReadyTicketButOnlyWarnsWhileScratching()
    {
        Start(balance: 100);
        Play(1);
        Ticket ticket = TicketSpowner.currentTicket;
        // An untouched ticket is destroyed, and the views slide back: the level list to 0, the
        // game view one screen width right.
        Tap("BackButton");
        Wait(2);
        Assert.False(ticket);
        Assert.Equal(0, Find<RectTransform>("LevelUI").anchoredPosition.x);
        Assert.Equal(Screen.width, Find<RectTransform>("GameUI").anchoredPosition.x);

        Play(1);
        Engine.Key(KeyCode.Escape);
        Wait(2);
        Assert.Equal(0, Find<RectTransform>("LevelUI").anchoredPosition.x);
        Play(1);
        scene.Drag(0.3f, 0.4f, 0.6f, 0.4f);
        Wait(1);
        // Once scratching has begun, Escape only fades in a notice at 0.8 alpha, keeping the
        // ticket and not quitting; the notice text is gone 2.5 s later.
        Engine.Key(KeyCode.Escape);
        Wait(1);
        Assert.Equal(0.8f, Find<Image>("NoticePanel").color.a, 2);
        Assert.True(TicketSpowner.currentTicket);
        Assert.False(Engine.QuitRequested);
        Wait(2.5f);
        Assert.Equal(0f, Find<Text>("NoticeText").color.a, 2);
    }

    [Fact]
    public void ReachingTheXPNeedRaisesTheLevelAndSpinsTheWheel()
    {
        // 48 XP plus the 5 of one level 1 ticket reaches the need of levelID 0, and XP starts
        // again at 0 toward 160.
        Start(balance: 100, levelID: 0, xp: 48);
        Play(1);
        Tap("InstaScratch");
        Wait(1);
        Assert.Equal("0/160", Find<Slider>("XPBar").value + "/" + Find<Slider>("XPBar").maxValue);
        Assert.Equal("Level 2", TextOf("XPLevel"));
        Assert.Equal("Level 2", TextOf("LabelDrop"));
        Assert.Equal("Level 2", TextOf("LevelXPLabel"));
        Assert.Equal("openButton", Find<Image>("ButtonImage2").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelID"));

        WaitUntil(() => Shown("WheelButton"), 9);
        Assert.Equal("2", TextOf("LevelText"));
        int before = Balance;
        Tap("WheelButton");
        Assert.False(Shown("WheelButton"));
        WaitUntil(() => Shown("NextButton"), 11);
        float angle = Engine.Find("Wheel").transform.localRotation.eulerAngles.z;
        Wait(1);
        // Maps the wheel's resting z angle to its prize in 60° sectors: above 330 or below 30
        // gives 300, 270–330 gives 30, 210–270 gives 100, 150–210 gives 50, 90–150 gives 150 and
        // 30–90 gives nothing; 200° pays 50.
        int won = angle > 330 || angle < 30 ? 300 : angle > 270 ? 30 : angle > 210 ? 100 : angle > 150 ? 50 : angle > 90 ? 150 : 0;
        Assert.Equal(before + won, Balance);
        Assert.False(Shown("Wheel"));

        Tap("NextButton");
        Wait(3);
        Assert.Equal(0, Find<RectTransform>("LevelUI").anchoredPosition.x);
        // The list returns scrolled to the new level: 0.8 for levelID 1, against 0.6 for levelID 2
        // earlier.
        Assert.Equal(0.8f, scene.levelList.verticalScrollbar.value, 1);
    }

    [Fact]
    public void RateUsIsProposedOncePerLevelUntilRated()
    {
        Start(balance: 100, levelID: 4);
        Play(1);
        Tap("BackButton");
        Wait(2);
        // Later hides the panel, and leaving a ticket again at the same level does not propose it
        // a second time.
        Tap("LaterButton");
        Assert.False(Shown("RateUsPanel"));
        Play(1);
        Tap("BackButton");
        Wait(2);
        Assert.False(Shown("RateUsPanel"));

        // Clearing LastProposed lets the panel come back; Rate prints an OpenURL line and stores
        // IsRateAccepted = 1.
        PlayerPrefs.SetInt("LastProposed", 0);
        Restart();
        Play(1);
        Tap("BackButton");
        Wait(2);
        Tap("RateButton");
        Assert.Contains("OpenURL: https://", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("IsRateAccepted"));
        Assert.False(Shown("RateUsPanel"));
    }

    [Fact]
    public void EscapeOnTheLevelListQuits()
    {
        Start();
        Engine.Key(KeyCode.Escape);
        Engine.Step();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ResetStoresAFreshTopLevelPlayerAndQuits()
    {
        Start(balance: 500, levelID: 1, xp: 30);
        PlayerPrefs.SetInt("IsRateAccepted", 1);
        Tap("ResetButton");
        Assert.True(Engine.QuitRequested);
        // Reset stores levelID 5, 0 XP, 100 coins and a LastBonus one day back, so the bonus is
        // not marked as taken today.
        Assert.Equal(5, PlayerPrefs.GetInt("LevelID"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentXP"));
        Assert.Equal(100, PlayerPrefs.GetInt("Balance"));
        Assert.Equal(DateTime.Now.DayOfYear - 1, PlayerPrefs.GetInt("LastBonus"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsRateAccepted"));
    }

    [Fact]
    public void TheLevelListSnapsToTheNearestLevel()
    {
        Start();
        Wait(1);
        // 0.47 lies between the 0.4 and 0.6 stops seen in these tests and is nearer 0.4, where the
        // list should settle.
        Engine.Scroll(scene.levelList, 0.47f);
        Wait(1);
        Assert.Equal(0.4f, scene.levelList.verticalScrollbar.value, 1);
    }

    [Fact]
    public void SoundsFollowButtonsScratchingAndWins()
    {
        Start(balance: 1000, levelID: 5);
        AudioSource sound = Find<AudioSource>("AudioFXManager");
        Play(6);
        Tap("BetButton");
        Assert.Equal("buttonClick", sound.clip.name);
        scene.Drag(0.1f, 0.35f, 0.9f, 0.35f);
        Wait(0.3f);
        Assert.Equal("scratchSound", sound.clip.name);
        Assert.True(sound.isPlaying);
        Assert.True(sound.volume > 0.05f && sound.pitch > 0.8f);
        // Half a second after the stroke the volume is back at 0.05.
        Wait(0.5f);
        Assert.Equal(0.05f, sound.volume, 2);

        ScratchAll();
        Assert.True(prize >= 0);
        // After the whole ticket the source is playing only on a win, and then with matchedIcons.
        Assert.Equal(prize > 0, sound.isPlaying);
        if (prize > 0) Assert.Equal("matchedIcons", sound.clip.name);
    }

    [Fact]
    public void TicketsAndNewLevelsAreSentToAnalytics()
    {
        Start(balance: 100, levelID: 0, xp: 40);
        Play(1);
        Tap("InstaScratch");
        Wait(3);
        // XP 40 plus the $5 bet gives currentXP=45, and the $5 is reported as lostAmount.
        Assert.Matches("Analytics: ticketPlayed ticketID=1, levelID=0, currentXP=45, lostAmount=5, wonAmount=\\d+", output.ToString());
        WaitUntil(() => On("InstaScratch"), 8);
        Tap("InstaScratch");
        Wait(3);
        // The second ticket takes XP to 50, which must raise the level, and newLevel is logged
        // exactly once with levelID=2.
        Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("Analytics: newLevel"));
        Assert.Contains("Analytics: newLevel levelID=2", output.ToString());
    }
}
