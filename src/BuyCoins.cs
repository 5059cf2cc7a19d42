/*
 * Panel offering coins for watching a rewarded video ad. Showing and hiding the panel raises
 * BuyScreenAppear and BuyScreenDissapear, and Update checks every frame whether the ad can be
 * shown. A fully watched ad raises AdVideoWatched with 50, which Cashier adds to the balance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BuyCoins : MonoBehaviour {

    public delegate void BuyScreenMessage();

    public static event BuyScreenMessage BuyScreenAppear;
    public static event BuyScreenMessage BuyScreenDissapear;
    public delegate void BuyScreenAction(int amount);
    public static event BuyScreenAction AdVideoWatched;

    public Button watchAds;

    void OnEnable()
    {
        if (BuyScreenAppear != null) BuyScreenAppear();
    }

    void OnDisable()
    {
        if (BuyScreenDissapear != null) BuyScreenDissapear();
    }

    void DisableMe()
    {
        this.gameObject.SetActive(false); 
    }
	
	// Update is called once per frame
	void Update () {
        if (Advertisement.IsReady("rewardedVideo")){
            watchAds.interactable = true;
        }else{
            watchAds.interactable = false;
        }
	}
    public void ShowRewardedAd()
    {
      // If the ad is not ready, nothing is shown and the panel stays open.
      if (Advertisement.IsReady("rewardedVideo"))
      {
         
        ShowOptions options = new ShowOptions()
        {
            resultCallback = HandleShowResult
        };
                    
          Advertisement.Show("rewardedVideo", options);
      }
    }

    void HandleShowResult(ShowResult result)
    {
      switch (result)
       {
         case ShowResult.Finished:
           Debug.Log("The ad was successfully shown.");
           if (AdVideoWatched != null)
           {
               AdVideoWatched(50);
           }
             
           break;
         case ShowResult.Skipped:
           Debug.Log("The ad was skipped before reaching the end.");
           break;
         case ShowResult.Failed:
           Debug.LogError("The ad failed to be shown.");
           break;
      }

      // Every result, including skipped and failed, hides the panel, and hiding it raises
      // BuyScreenDissapear through OnDisable.
      DisableMe();
    }
}
