/*
 * Holds per-level tables that Awake fills in: the bet choices for each level and, in
 * scretchPoints, arrays of 2D points keyed by number. Other classes read them through static
 * members, so Awake must run before GetLevelBetStructure is called or scretchPoints is read; until
 * then both fields are null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetupSettings : MonoBehaviour {
    /// <summary>
    /// Jagged array indexed by level ID minus one. For example, level 1 offers 1, 2 and 5, and
    /// level 4 offers 2, 4, 6 and 9. The inner arrays differ in length, and BetButton cycles
    /// through whatever length it receives.
    /// </summary>
    private static int[][] allBets;
    public static Dictionary<int, Vector2[]> scretchPoints;
    void Awake()
    {
        allBets = new int[][]{new int[]{1,2,5}, new int[]{4, 8}, new int[]{5,7,10},
                                  new int[]{2,4,6,9}, new int[]{8,14}, new int[]{10, 15, 17}};

        // Keys 1 to 6 each map to their own Vector2 array of 8, 12 or 13 points, with components
        // between 0 and 1. Dictionary.Add would throw on a repeated key, but Awake builds a fresh
        // dictionary first, so a second Awake simply replaces the tables.
        scretchPoints = new Dictionary<int, Vector2[]>();

        scretchPoints.Add(1, new Vector2[]{ 
        new Vector2(0.2160624f, 0.4194336f),
        new Vector2(0.4580662f,0.4688439f),
        new Vector2(0.1794872f,0.3976206f),
        new Vector2(0.7799980f,0.4581674f),
        new Vector2(0.1910557f,0.3513277f),
        new Vector2(0.8213141f,0.4071514f),
        new Vector2(0.1733273f,0.2996920f),
        new Vector2(0.7749399f,0.3014667f)});

        scretchPoints.Add(2, new Vector2[]{ 
        new Vector2(0.5168269f,0.6638333f),
        new Vector2(0.3659856f,0.6159319f),
        new Vector2(0.8186510f,0.6360511f),
        new Vector2(0.3348240f,0.5283402f),
        new Vector2(0.8466311f,0.6172473f),
        new Vector2(0.3727022f,0.4628707f),
        new Vector2(0.8275241f,0.5555544f),
        new Vector2(0.8499894f,0.4647541f),
        new Vector2(0.4305182f,0.4742008f),
        new Vector2(0.3891226f,0.3979592f),
        new Vector2(0.8441212f,0.4085419f),
        new Vector2(0.9041212f,0.3585419f)});

       scretchPoints.Add(3, new Vector2[]{ 
        new Vector2(0.5136631f,0.6682777f),
        new Vector2(0.8034325f,0.6657267f),
        new Vector2(0.5093149f,0.6272720f),
        new Vector2(0.7965568f,0.6152643f),
        new Vector2(0.5146706f,0.5580158f),
        new Vector2(0.7973876f,0.5264569f),
        new Vector2(0.5190364f,0.4695771f),
        new Vector2(0.7928627f,0.4197824f),
        new Vector2(0.5155013f,0.4022142f),
        new Vector2(0.7903528f,0.3416474f),
        new Vector2(0.5175163f,0.3215282f),
        new Vector2(0.7860047f,0.2558594f),
        new Vector2(0.5233845f,0.2445193f)});



       scretchPoints.Add(4, new Vector2[]{ 
        new Vector2(0.1654235f,0.5974171f),
        new Vector2(0.8684425f,0.5898637f),
        new Vector2(0.1783265f,0.5361029f),
        new Vector2(0.8791714f,0.5342096f),
        new Vector2(0.8612486f,0.4771405f),
        new Vector2(0.1582120f,0.4633490f),
        new Vector2(0.8882211f,0.4183773f),
        new Vector2(0.1619061f,0.3705656f),
        new Vector2(0.8793482f,0.3138752f),
        new Vector2(0.8795072f,0.3775610f),
        new Vector2(0.1732890f,0.2937560f),
        new Vector2(0.8821939f,0.2678671f)});



       scretchPoints.Add(5, new Vector2[]{ 

        new Vector2(0.8335003f,0.2929218f),
        new Vector2(0.2329894f,0.2590895f),
        new Vector2(0.8420473f,0.3481164f),
        new Vector2(0.2046608f,0.3231952f),
        new Vector2(0.9339944f,0.4194336f),
        new Vector2(0.1573351f,0.3856013f),
        new Vector2(0.9341613f,0.4835393f),
        new Vector2(0.1120626f,0.4521109f),
        new Vector2(0.6725261f,0.5393630f),
        new Vector2(0.3589744f,0.5381986f),
        new Vector2(0.6893029f,0.6331975f),
        new Vector2(0.3494758f,0.6147649f)});


       scretchPoints.Add(6, new Vector2[]{ 

        new Vector2(0.8335003f,0.2929218f),
        new Vector2(0.2329894f,0.2590895f),
        new Vector2(0.8420473f,0.3481164f),
        new Vector2(0.2046608f,0.3231952f),
        new Vector2(0.9339944f,0.4194336f),
        new Vector2(0.1573351f,0.3856013f),
        new Vector2(0.9341613f,0.4835393f),
        new Vector2(0.1120626f,0.4521109f),
        new Vector2(0.6725261f,0.5393630f),
        new Vector2(0.3589744f,0.5381986f),
        new Vector2(0.6893029f,0.6331975f),
        new Vector2(0.3494758f,0.6147649f)});
    }
    /// <summary>
    /// Accepts level IDs 1 to 6; any other ID throws IndexOutOfRangeException. It returns the
    /// stored array itself rather than a copy, so writing into the result would change that level's
    /// bets for every caller, and BetButton copies it first.
    /// </summary>
    public static int[] GetLevelBetStructure(int levelID)
    {
        return allBets[levelID-1];
    }
}
