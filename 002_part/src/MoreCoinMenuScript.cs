/*
 * Runs the screen for getting coins: paid packages through DataManager.StoreKitPackagePurchase,
 * one-time Facebook and Twitter rewards, a Vungle rewarded video and a PocketPanda survey.
 * ShowMenu plays the panel tween, hides the animated buttons and any spent social offers, fills
 * the coin count and prices through SetValues, and relays out the scroll grids. TweenFinished
 * later brings the buttons back with their own tweens. Video and survey coins are granted only in
 * the public VideoCompleted_Vungle and SurveyCompleted_PocketPanda methods, not in the click
 * handlers, and each grant calls SetValues to refresh the counter.
 */
using UnityEngine;

public class MoreCoinMenuScript : Menu 
{
    /// <summary>
    /// Read from this object in InitializeMenu, so ShowMenu and HideMenu need InitializeMenu to
    /// have run first.
    /// </summary>
    UITweener MoreCoinsMenuTweener;
    bool isOpen;

    /// <summary>
    /// These buttons are hidden on each show and are activated and tweened in by TweenFinished
    /// while isOpen is true. HideMenu rewinds each one.
    /// </summary>
    public UITweener[] AllMenuButtons;

    public GameObject FacebookPackage;
    public GameObject TwitterPackage;
    public GameObject FreeOfferTitle;
	public GameObject SurveyOption;

    public UIScrollView moreMenuScroll;
    public UIGrid moreScrollUIGrid;
    public UIGrid freeUIGrid;

    public UILabel[] PackagesPriceLable;
    public ValueEditScript coinsCounter;

    string DebugInfo = " ";
    // Use this for initialization
    protected override void InitializeMenu ()
    {
        ID = "MoreCoinsMenu";
        
        if (MenuManager.Instance != null)
            MenuManager.Instance.AddMenu(ID,this);
        NGUITools.SetActive(this.gameObject, false);

        MoreCoinsMenuTweener = this.gameObject.GetComponent<UITweener>();
    }

    public override void ShowMenu()
    {
        MoreCoinsMenuTweener.Toggle();
        isOpen = true;
        MoreCoinsMenuTweener.Play(isOpen);

        NGUITools.SetActive(this.gameObject, true);
        
        foreach (UITweener u in AllMenuButtons)
        {
            u.gameObject.SetActiveRecursively(false);
        }
        // The Twitter offer is hidden once its reward is taken or when PluginsManager reports
        // tweeting unavailable. Either social object may be unassigned, hence the null checks.
        if (DataManager.Instance.isTweetDone || !PluginsManager.CanTweent())
        {
            if (TwitterPackage != null)
                TwitterPackage.SetActiveRecursively(false);
        }
        if (DataManager.Instance.isFacebookShared)
        {
            if (FacebookPackage != null)
                FacebookPackage.SetActiveRecursively(false);
        }
        
        // ReFreshScroller runs again after the free-offer grid is repositioned, so the scroll view
        // and main grid take the layout left by the offers just hidden.
        SetValues();
        ReFreshScroller();
        freeUIGrid.Reposition();
        ReFreshScroller();

        DataManager.Instance.Play_MenuOpenSound();
        
        // The survey row stays hidden on every show until SurveyLoaded_PocketPanda turns it on.
        SurveyOption.SetActive(false);
    }

    public override void HideMenu()
    {
        // Rewinding the tweeners lets the next ShowMenu play them from the start.
        MoreCoinsMenuTweener.ResetToBeginning();

        foreach (UITweener u in AllMenuButtons)
        {
            u.ResetToBeginning();
        }

        NGUITools.SetActive(this.gameObject, false);
        
    
    }

    /// <summary>
    /// The format adds culture group separators, e.g. 1234567 becomes "1,234,567" and 0 stays "0".
    /// When packagesPricesData is null, only a log line is written and the labels keep their state.
    /// </summary>
    public void SetValues()
    {
		coinsCounter.SetValue(string.Format("{0:#,###0}", DataManager.Instance.GetTotalCoins()));
	
	
        if (DataManager.Instance.packagesPricesData != null)
        {

            Debug.Log("@@@@@@ Packages Price Data Length : " + DataManager.Instance.packagesPricesData.Length);
            int mincloop;
            // Only min(prices, labels) rows are filled. With fewer prices than labels, every
            // label's parent is hidden first, so unfilled rows stay hidden: 3 prices and 4 labels
            // hide all four, then may show rows 0 to 2. With more prices than labels, the extra
            // prices are ignored.
            if (DataManager.Instance.packagesPricesData.Length < PackagesPriceLable.Length)
            {
                mincloop = DataManager.Instance.packagesPricesData.Length;
                for (int i = 0; i < PackagesPriceLable.Length; i++)
                {
                    PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                mincloop = PackagesPriceLable.Length;
            }

            for (int i = 0; i < mincloop; i++)
            {
                if (DataManager.Instance.packagesPricesData[i] != null)
                {
                    // A row shows only with a price that is neither empty nor a single space; null
                    // entries and blank prices hide it.
                    if (DataManager.Instance.packagesPricesData[i].price != " " && DataManager.Instance.packagesPricesData[i].price != string.Empty)
                    {
                        PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(true);
                        PackagesPriceLable[i].text = DataManager.Instance.packagesPricesData[i].price;
                    }
                    else
                    {
                        PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                    }


                }
                else
                {
                    Debug.Log("@@@@@@@@ Packages Prices Data item# " + i + " is null");
					PackagesPriceLable[i].gameObject.transform.parent.gameObject.SetActiveRecursively(false);
                }


            }// end of for loop

        }
        else
        {
            Debug.Log("@@@@@@@@ Packages Prices Data list is null");
        }
    }

    void ReFreshScroller()
    {
        moreMenuScroll.ResetPosition();
        moreScrollUIGrid.Reposition();
    }

    /// <summary>
    /// Only the isOpen branch acts: each button is activated, enabled and played forward.
    /// </summary>
    void TweenFinished ()
    {
        if (isOpen)
        {
           
            foreach (UITweener u in AllMenuButtons)
            {
                u.gameObject.SetActiveRecursively(true);
                u.enabled = true;
                u.Play(true);
            }
        }
        else
        {
            
        }
    }

    public override void DrawDebugGUI()
	{
		if(isActive)
		{
            
		}
	}
    void BackBtnClicked ()
	{
		if (MenuManager.Instance != null)
		{
		    DebugInfo = "BackBtnClicked";
		    DataManager.Instance.Play_ButtonClickSound();
		    MenuManager.Instance.ShowPreviousMenu();
		}
	}

    /// <summary>
    /// The four package handlers differ only in the number passed to StoreKitPackagePurchase, 1 to
    /// 4. All four log the same CoinPurchase event.
    /// </summary>
    void CoinsPackage1Clicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        DataManager.Instance.StoreKitPackagePurchase(1);
        PluginsManager.Flurry_LogEvent("CoinPurchase");
        Debug.Log("Flurry: Apsalar:CoinPurchase1");
    }

    void CoinsPackage2Clicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        DataManager.Instance.StoreKitPackagePurchase(2);

        PluginsManager.Flurry_LogEvent("CoinPurchase");
        Debug.Log("Flurry: Apsalar:CoinPurchase2");
    }

    void CoinsPackage3Clicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        DataManager.Instance.StoreKitPackagePurchase(3);

        PluginsManager.Flurry_LogEvent("CoinPurchase");
        Debug.Log("Flurry: Apsalar:CoinPurchase3");
    }

    void CoinsPackage4Clicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        DataManager.Instance.StoreKitPackagePurchase(4);

        PluginsManager.Flurry_LogEvent("CoinPurchase");
        Debug.Log("Flurry: Apsalar:CoinPurchase4");
    }

    /// <summary>
    /// Pays once. It needs the flag unset and a connection, then passes the negated coinsOnFBShare
    /// to DecreaseCoins and sets isFacebookShared so ShowMenu keeps the offer hidden. The free grid
    /// is repositioned to close the gap. Offline, a popup says so; if already shared, nothing is
    /// granted. Scroller and values refresh on every path.
    /// </summary>
    void FacebookPackageClicked()
    {

        if (DataManager.Instance.isFacebookShared == false && PluginsManager.isInternetConnected)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.OpenFacebookLike();
            DataManager.Instance.DecreaseCoins(-DataManager.Instance.coinsOnFBShare);
            DataManager.Instance.isFacebookShared = true;
            FacebookPackage.SetActiveRecursively(false);
            PluginsManager.Flurry_LogEvent("LikeOnFacebook");
            Debug.Log("Flurry: Apsalar:LikeOnFacebook");
            freeUIGrid.Reposition();
        }
        else
        {
            if (!PluginsManager.isInternetConnected)
            {
                DataManager.Instance.ShowPopup(string.Empty, "Not Connected To Internet");
            }
        }
        ReFreshScroller();
        SetValues();
    }

    /// <summary>
    /// Same one-time flow as the Facebook offer, keyed on isTweetDone and paying coinsOnTweet.
    /// </summary>
    void TweetPackageClicked()
    {
        Debug.Log("isTweeter:" + DataManager.Instance.isTweetDone);
        if (DataManager.Instance.isTweetDone == false && PluginsManager.isInternetConnected)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.Tweet(true);
            DataManager.Instance.DecreaseCoins(-DataManager.Instance.coinsOnTweet);
            DataManager.Instance.isTweetDone = true;
            TwitterPackage.SetActiveRecursively(false);
            PluginsManager.Flurry_LogEvent("ShareTweet");
            Debug.Log("Flurry: Apsalar:ShareTweet");
            freeUIGrid.Reposition();
        }
        else
        {
            if (!PluginsManager.isInternetConnected)
            {
                DataManager.Instance.ShowPopup(string.Empty, "Not Connected To Internet");
            }
        }
        ReFreshScroller();
        SetValues();
    }


    /// <summary>
    /// Only starts the video; coins come from VideoCompleted_Vungle. Being offline and having no
    /// video ready each show their own popup.
    /// </summary>
    void VungleVideoClicked()
    {
		Debug.Log("MoreCoinMenuScript::VungleVideoClicked");
        if (PluginsManager.isInternetConnected)
        {
			if (PluginsManager.IsVideoAvailable_Vungle())
            {
				Debug.Log("MoreCoinMenuScript::Video available and internet active");
                DataManager.Instance.Play_ButtonClickSound();
                PluginsManager.PlayIncentivizedVideo_Vungle();
                freeUIGrid.Reposition();
            }
            else
            {
                DataManager.Instance.ShowPopup(string.Empty, "Video not available yet");
            }
        }
        else
        {
            DataManager.Instance.ShowPopup(string.Empty, "Not Connected To Internet");

        }

        ReFreshScroller();
    }

    /// <summary>
    /// Pays coinsOnVungleVideo by passing its negation to DecreaseCoins, then refreshes the
    /// counter.
    /// </summary>
    public void VideoCompleted_Vungle()
    {
		Debug.Log("MoreCoins::VideoCompleted_Vungle:: Going to reward coins now");
        DataManager.Instance.DecreaseCoins(-DataManager.Instance.coinsOnVungleVideo);
        SetValues();
    }

    /// <summary>
    /// Only a connection is checked before the survey is shown.
    /// </summary>
    void PocketPandaSurveyClicked()
    {
		Debug.Log("MoreCoinMenuScript::PocketPandaSurveyClicked");
        if (PluginsManager.isInternetConnected)
        {
			
                DataManager.Instance.Play_ButtonClickSound();
                PluginsManager.ShowSurvey_PocketPanda();
                freeUIGrid.Reposition();
            
        }
        else
        {
            DataManager.Instance.ShowPopup(string.Empty, "Not Connected To Internet");

        }

        ReFreshScroller();
    }

	public void SurveyLoaded_PocketPanda ()
    {
        SurveyOption.SetActive(true);
           

    }

    /// <summary>
    /// Pays coinsOnPocketPanda the same negated way and refreshes the counter.
    /// </summary>
    public void SurveyCompleted_PocketPanda ()
    {
        Debug.Log("MoreCoins::SurveyCompleted_PocketPanda:: Going to reward coins now");
        DataManager.Instance.DecreaseCoins(-DataManager.Instance.coinsOnPocketPanda);
        SetValues();

    }

    /// <summary>
    /// Unlike the other handlers, this plays no sound and logs nothing.
    /// </summary>
    void RestorePurchaseClicked()
    {
        PluginsManager.RestoreStoreKitTransactions();
    }

	

}
