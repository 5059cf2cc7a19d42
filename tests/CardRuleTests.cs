/*
 * Plays up to 40 tickets of one card type per theory case. Before each InstaScratch it reads the
 * dealt icon names and works out the prize the card's rules give them, then compares that with the
 * amount PrizeManager announces, which GameTest records in prize. Expected holds one rule per
 * level, and AssertDiceLightUp also checks level 2's animations against that rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 7: each card type deals by its rules, and the prize sent is what its icons show.</summary>
public class CardRuleTests : GameTest
{
    static readonly Dictionary<string, int> fruitPrizes = new Dictionary<string, int> {
        { "seven", 100 }, { "bigwin", 50 }, { "bar", 30 }, { "cherry", 20 }, { "melon", 12 },
        { "leamon", 8 }, { "plum", 5 }, { "orange", 3 }, { "banana", 2 } };
    static readonly Dictionary<string, int> vegetablePrizes = new Dictionary<string, int> {
        { "carrot", 2 }, { "mushroom", 3 }, { "corn", 2 }, { "cabbage", 5 }, { "tomato", 2 }, { "peper", 10 } };
    /// <summary>
    /// Indexed by the number of candy icons, 0 to 9, so five candies pay 8.
    /// </summary>
    static readonly int[] candyPrizes = { 0, 0, 0, 3, 5, 8, 14, 21, 30, 50 };
    /// <summary>
    /// Cell indexes of the 3 by 3 grid read row by row: three rows, three columns and both
    /// diagonals.
    /// </summary>
    static readonly int[][] lines = { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 0, 3, 6 },
        new[] { 1, 4, 7 }, new[] { 2, 5, 8 }, new[] { 0, 4, 8 }, new[] { 6, 4, 2 } };

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void ThePrizeSentIsWhatTheDealtIconsShow(int level)
    {
        Start(balance: 100000, levelID: 5);
        Play(level);
        bool winSeen = false, lossSeen = false;
        // Stops early only once a win and a loss were both seen and at least 15 tickets were
        // checked.
        for (int i = 0; i < 40 && !(winSeen && lossSeen && i >= 15); i++)
        {
            IconPic[] icons = TicketSpowner.currentTicket.GetComponentsInChildren<IconPic>();
            string[] names = icons.Select(icon => icon.name.Replace("(Clone)", "")).ToArray();
            // Reset so the wait below can tell this ticket's announcement from the previous one's.
            prize = -1;
            Tap("InstaScratch");
            WaitUntil(() => prize >= 0, 3);
            Assert.Equal(Expected(level, names), prize);
            if (level == 2) AssertDiceLightUp(names, icons);
            winSeen |= prize > 0;
            lossSeen |= prize == 0;
            WaitUntil(() => On("InstaScratch"), 8);
        }
        Assert.True(winSeen && lossSeen);
    }

    static int Expected(int level, string[] names)
    {
        switch (level)
        {
            case 1:
                Assert.Equal(6, names.Length);
                // With six icons two triples could appear, and the first in deal order is scored:
                // seven, bar, seven, plum, seven, bar pays 100.
                string triple = names.FirstOrDefault(n => names.Count(m => m == n) == 3);
                Assert.DoesNotContain(names, n => names.Count(m => m == n) > 3);
                return triple == null ? 0 : fruitPrizes[triple];
            case 2:
                int[] dice = names.Select(n => int.Parse(n.Substring(4))).ToArray();
                int sevens = 0;
                bool burnt = false;
                for (int pair = 0; pair < 8; pair += 2)
                {
                    int sum = dice[pair] + dice[pair + 1];
                    sevens += sum == 7 ? 1 : 0;
                    burnt |= sum == 3 || sum == 11;
                }
                // Dice come in four pairs, and any pair making 3 or 11 loses; otherwise the prize
                // doubles for each pair making 7, so sums 7, 7, 5, 9 give 1 << 2 = 4 and no seven
                // gives 0.
                return burnt || sevens == 0 ? 0 : 1 << sevens;
            case 3:
                Assert.Equal(9, names.Length);
                return lines.Where(l => names[l[0]] == names[l[1]] && names[l[0]] == names[l[2]]).Sum(l => vegetablePrizes[names[l[0]]]);
            case 4:
                Assert.Equal(5, names.Take(5).Distinct().Count());
                Assert.Equal(4, names.Skip(5).Distinct().Count());
                // The first five icons and the last four are each distinct, and each of the last
                // four found among the first five pays 1.
                return names.Skip(5).Count(n => names.Take(5).Contains(n));
            case 5:
                Assert.Equal(5, names.Length);
                int dealer = Hand(names[0]);
                // Each of the four hands after the dealer's pays 2 when higher and 1 on a tie:
                // dealer "K 9" = 19 against "A 9" = 20 pays 2.
                return names.Skip(1).Sum(n => Hand(n) > dealer ? 2 : Hand(n) == dealer ? 1 : 0);
            default:
                int candies = names.Count(n => n == "candy");
                // Exactly two candies pay through a 2X or 1X icon instead of the table, with 2X
                // checked first.
                if (candies == 2) return names.Contains("2X") ? 2 : names.Contains("1X") ? 1 : 0;
                return candyPrizes[candies];
        }
    }

    static int Hand(string faces)
    {
        return faces.Split(' ').Sum(face => face == "A" ? 11 : "JQK".Contains(face) ? 10 : int.Parse(face));
    }

    /// <summary>Dice in a pair making seven glow on a win; dice in a pair making 3 or 11 burn on a loss.</summary>
    static void AssertDiceLightUp(string[] names, IconPic[] icons)
    {
        bool won = Expected(2, names) > 0;
        for (int i = 0; i < 8; i++)
        {
            // i ^ 1 is the other die of the same pair: 0 with 1, 2 with 3, and so on.
            int sum = int.Parse(names[i].Substring(4)) + int.Parse(names[i ^ 1].Substring(4));
            string trigger = icons[i].GetComponent<Animator>().lastTrigger;
            if (sum == 7 && won) Assert.Equal("Glow", trigger);
            else if ((sum == 3 || sum == 11) && !won) Assert.Equal("Burn", trigger);
            else Assert.Null(trigger);
        }
    }
}
