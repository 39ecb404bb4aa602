/*
 * Shows the pre-game shop where utilities are bought before a run. On show it pauses the game,
 * plays the panel tween, resets the scroll view, shows coin totals and utility counts and prices,
 * zeroes the continue count and clears the high-score flag. Each purchase button buys one utility
 * and refreshes every value. Play starts the run through NextPeer or goes straight to the HUD. The
 * click handlers except Play return early while the loading screen is active, and hiding the menu
 * re-enables player input.
 */
using UnityEngine;

public class PreGameBoostMenuScript : Menu
{

    UITweener MoreCoinsMenuTweener;
    bool isOpen;

    public UITweener[] AllMenuButtons;
    Vector3 defaultPosition;

    public ValueEditScript TotalCoins;
    public UIScrollView scrollMenu;
    Vector3 scrollDefaultPos;
    public MultipleDataHandlerScript Resurrection, Boost, MegaBoost;

    public UILabel[] coinRequiredLable;
    public GameObject[] coinRequiredMarker;
    public GameObject kamcordUI;
    string DebugInfo = " ";
    protected override void InitializeMenu()
    {
        ID = "PreGameBoostMenu";

        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }


        NGUITools.SetActive(gameObject, false);
        MoreCoinsMenuTweener = gameObject.GetComponent<UITweener>();
        defaultPosition = gameObject.transform.position;

        // The scroll view's starting local position is saved once so ResetPositions can restore it
        // on each show.
        scrollDefaultPos = scrollMenu.transform.localPosition;
    }
  

    public override void ShowMenu()
    {

        // The game is paused as soon as the shop opens; player input is re-enabled in HideMenu.
        GameManager.Instance.PauseGame();
        foreach (UITweener obj in AllMenuButtons)
        {
            obj.gameObject.SetActiveRecursively(false);
        }
        MoreCoinsMenuTweener.Toggle();
        isOpen = true;
        MoreCoinsMenuTweener.Play(isOpen);
        NGUITools.SetActive(gameObject, true);
		

        ResetPositions();
        SetAllValue();
        DataManager.Instance.Play_MenuOpenSound();
        // Both values are reset each time the shop opens, so every new run starts with no
        // continues used and no high score reached.
        DataManager.Instance.continueCount = 0;
        GameManager.Instance.HighScoreWasAchived = false;

        NGUITools.SetActive(kamcordUI, false);

		
    }
    public override void HideMenu()
    {
        gameObject.transform.position = defaultPosition;
        MoreCoinsMenuTweener.ResetToBeginning();
        foreach (UITweener obj in AllMenuButtons)
        {
            obj.ResetToBeginning();
        }
        Debug.Log("PreGameBoostMenu::Enabling Player Input");
        GameManager.Instance.PlayerController.enablePlayerInput = true;
        NGUITools.SetActive(gameObject, false);

    }
    void ResetPositions()
    {
        scrollMenu.transform.localPosition = scrollDefaultPos;
        // After the transform is put back, ResetPosition also resets the scroll view's own state.
        scrollMenu.ResetPosition();
    }
    private void SetAllValue()
    {
        TotalCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetTotalCoins()));
        // Each utility reports its purchased count and price, fetched here through a separate data
        // lookup for each value.
        Resurrection.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount,
                                     DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount);
        Boost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount,
                                     DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchaseAmount);
        MegaBoost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount,
                           DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchaseAmount);

        for (int i = 0; i < coinRequiredMarker.Length; i++)
        {
            // Each marker is moved left of its label by the text length times the label's x scale
            // times 0.55. For example, a label at x 100 with scale 20 and text "250" puts the
            // marker at 100 − 3×20×0.55 = 67. The label array must be at least as long as the
            // marker array.
            coinRequiredMarker[i].transform.localPosition = new Vector3(coinRequiredLable[i].gameObject.transform.localPosition.x - coinRequiredLable[i].text.Length * (coinRequiredLable[i].gameObject.transform.localScale.x * 0.55f),
                coinRequiredMarker[i].transform.localPosition.y,
                coinRequiredMarker[i].transform.localPosition.z);
                
            // A label reading "0" or "FULL" hides its marker; any other text shows it.
            if (coinRequiredLable[i].text == "0" || coinRequiredLable[i].text == "FULL")
            {
                coinRequiredMarker[i].SetActiveRecursively(false);
            }
            else
            {

                coinRequiredMarker[i].SetActiveRecursively(true);
            }
        }
    }
    void TweenFinished()
    {
        if (isOpen)
        {

            foreach (UITweener obj in AllMenuButtons)
            {
                obj.gameObject.SetActiveRecursively(true);
                obj.enabled = true;
                obj.Play(true);
            }
            // The scroll view is reset again after the tween, so it sits at its start once the
            // buttons appear.
            ResetPositions();
        }
        else
        {

        }
    }

    public override void DrawDebugGUI()
    {
    }    
    
    void PlayGameClicked()
    {
		// Clicks are ignored while the loading screen is active, and nothing is logged in that
		// case.
		if(SimpleLoadingScreen.Instance.gameObject.active)
			return;
		if (MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			GameManager.Instance.Player.DisableShurikanThrowForSometime();
			
			// NextPeer launches only on an iPhone player with a reachable network and the NextPeer
			// flag set; in every other case the HUD is shown directly.
			if (Application.platform == RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor && Application.internetReachability != NetworkReachability.NotReachable && PluginsManager.isNextPeerToRun) {
				PluginsManager.NextPeer_Launch ();
			} else {
				MenuManager.Instance.currentMenuState = MenuStates.HUD;
			}
			// Enemies are placed for the start of a run on both paths.
			EnemiesHandlerScript.Instance.PositionForStartingRun ();

		
		}
		
        PluginsManager.Flurry_LogEvent("PreGameBoostMenu_Play");
        Debug.Log("Flurry: Apsalar:PreGameBoostMenu_Play");
    }
    void ResurrectionClicked()
    {
        if (SimpleLoadingScreen.Instance.gameObject.active)
            return;
        DataManager.Instance.Play_ButtonClickSound();
        DataManager.Instance.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
        // Refreshing after the purchase updates the counts, prices, coin total and markers
        // together.
        SetAllValue();
        PluginsManager.Flurry_LogEvent("PreGameBoostMenu_Resurrection");
        Debug.Log("Flurry: Apsalar:PreGameBoostMenu_Resurrection");
    }
    void BoostClicked()
    {
        if (SimpleLoadingScreen.Instance.gameObject.active)
            return;
        DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaDash);
        DataManager.Instance.Play_ButtonClickSound();
        SetAllValue();
        PluginsManager.Flurry_LogEvent("PreGameBoostMenu_Boost");
        Debug.Log("Flurry: Apsalar:PreGameBoostMenu_Boost");
    }
    void MegaBoostClicked()
    {
        if (SimpleLoadingScreen.Instance.gameObject.active)
            return;
        DataManager.Instance.Play_ButtonClickSound();
        DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaSprint);
        SetAllValue();
        PluginsManager.Flurry_LogEvent("PreGameBoostMenu_MegaBoost");
        Debug.Log("Flurry: Apsalar:PreGameBoostMenu_MegaBoost");
    }
   
    
}
