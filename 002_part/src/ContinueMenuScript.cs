/*
 * Runs the death-time "continue" dialog, which lets the player spend coins to be resurrected.
 * ShowMenu picks one of three paths from DataManager.DeathCounter. Below 3 it ends the game at
 * once. At exactly 3 it shows a free-continue notice with only an OK button. Above 3 it shows a
 * price and starts a countdown that ends the game when it runs out. ContinueClicked charges coins
 * and resurrects the player, or opens an out-of-money popup. The popup's Yes and No handlers then
 * either move to the coins menu or end the game.
 */
using UnityEngine;

public class ContinueMenuScript : Menu
{
    public CountDownScript contiueCountdown;
    public UILabel continueTitle;
    public UILabel continuePrice;
    public UISprite lightsOffSprite;
    public UIImageButton yesBtn;
    public UIImageButton skipBtn;
	public UILabel skipLable;
	public GameObject priceLable;
	public GameObject buycoinsBG;
	public GameObject coinsWithBG;
    /// <summary>
    /// The count lives on DataManager, so it is kept across separate showings of this menu and is
    /// read by the price formula here.
    /// </summary>
    private int continueCounter
    {
        get { return DataManager.Instance.continueCount; }
        set { DataManager.Instance.continueCount = value; }
    }
    
    /// <summary>
    /// Rounds the coins spawned so far down to a hundred, then adds 100, giving the next multiple
    /// of 100 strictly above. For example, 250 gives 250 - 50 + 100 = 300, 300 gives 400, and 0
    /// gives 100.
    /// </summary>
    int defaultContinuePrice
    {
        get { return GameManager.Instance.CoinsSpawnedInLevel - (GameManager.Instance.CoinsSpawnedInLevel % 100) + 100; }
    }
    
    protected override void InitializeMenu()
    {
        this.ID = "ContinueMenu";
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(this.ID, this);
        }
        NGUITools.SetActive(this.gameObject, false);
        lightsOffSprite.gameObject.transform.localScale = new Vector3(1536f, 2048f, 1f);
    }
    
    public override void ShowMenu()
    {
        // With fewer than three deaths no dialog is shown; the call goes straight to the
        // end-of-game check.
        if (DataManager.Instance.DeathCounter < 3)
        {
            ContinueCountdownFinished();
            return;
        }

        GameManager.Instance.PauseGame();
        if (DataManager.Instance.DeathCounter == 3)
        {
            // Free path: the Yes button, price and coin graphics are hidden, and the skip button
            // becomes an "OK" button moved lower. SkipClicked later tells the two modes apart by
            // that label text.
            this.gameObject.SetActiveRecursively(true);
            this.gameObject.transform.localPosition = Vector3.zero;
            continueTitle.text = "Free Continue";
            continueTitle.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
            contiueCountdown.LableRef.text = "From now on when you die you can spend coins you've collected to get extra lives. This first time is free!";
			contiueCountdown.LableRef.color = Color.black;
			contiueCountdown.LableRef.gameObject.transform.localScale = new Vector3(1,1,1);
			yesBtn.gameObject.SetActiveRecursively(false);
			priceLable.gameObject.SetActiveRecursively(false);
			buycoinsBG.gameObject.SetActiveRecursively(false);
			coinsWithBG.gameObject.SetActiveRecursively(false);
			
			skipLable.text = "OK";
			skipBtn.gameObject.transform.localPosition = new Vector3(0f, -210f, -1f);
        }
        else
        {
            this.gameObject.SetActiveRecursively(true);
            this.gameObject.transform.localPosition = Vector3.zero;
			contiueCountdown.LableRef.color = Color.red;
            continueTitle.text = "Continue?";
            continueTitle.gameObject.transform.localScale = new Vector3(6f, 6f, 1f);
            // The shown price is (continueCounter + 1) times the base price. With one earlier
            // continue and a base of 300, that is 2 × 300 = 600, which is what ContinueClicked
            // charges after its increment.
            continuePrice.text = ((continueCounter + 1) * defaultContinuePrice).ToString();
            contiueCountdown.CountDownFinishedDelegate = ContinueCountdownFinished;
            contiueCountdown.StartCountDown();
			skipLable.text = "SKIP";
			contiueCountdown.LableRef.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
			skipBtn.gameObject.transform.localPosition = new Vector3(0f,-99f,-1f);
        }
    }
    
    public void ContinueCountdownFinished()
    {
        // The game is not ended while the out-of-money popup is open, so a countdown that runs out
        // behind the popup leaves the decision to the popup buttons.
        if (!MenuManager.Instance.popupRef.isPopupShowing)
        {
            GameManager.Instance.EndGame();
        }
    }
    
    public override void HideMenu()
    {
        this.gameObject.SetActiveRecursively(false);
    }
    
    void ContinueClicked()
    {
        // The counter goes up before the check, so the charge equals the price shown in ShowMenu.
        // On failure it is put back, so the price does not rise for a continue that was not
        // bought.
        continueCounter++;
        if (StatsManager.Instance.TotalGoldCoins >= (continueCounter * defaultContinuePrice))
        {
            DataManager.Instance.DecreaseCoins(continueCounter * defaultContinuePrice);
			MenuManager.Instance.ShowPreviousMenu();
            GameManager.Instance.PlayerController.RessurectAfterDeath();
            GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance = GameManager.Instance.Player.distanceTravelled;
            AchievementManager.Instance.UpdateAchievements();
        }
        else
        {
            continueCounter--;
            ShowOutOfMoneyPopup();
        }
        PluginsManager.Flurry_LogEvent("ContinueMenu_Continue");
        Debug.Log("Flurry: Apsalar:ContinueMenu_Continue");
    }
    
    void SkipClicked()
    {
        // "SKIP" marks the paid dialog, where skipping ends the game. Otherwise this is the free
        // "OK" path: the player is resurrected and DeathCounter is raised.
        if (skipLable.text == "SKIP")
        {
            ContinueCountdownFinished();
            return;
        }
        MenuManager.Instance.ShowPreviousMenu();
        GameManager.Instance.PlayerController.RessurectAfterDeath();
        DataManager.Instance.DeathCounter++;
    }
    
    void ShowOutOfMoneyPopup()
    {
        MenuManager.Instance.popupRef.ShowPopup(string.Empty, "You don't have enough coins, get more?", PopupYesClicked, PopupNoClicked, 
		                                        PopUpType.YesNo, PopUpSize.Shrink, "Yes", "No","Ok");
    }
    
    void PopupYesClicked()
    {
        // Changing the menu state is what opens the coins menu; isPopupShowing is not cleared on
        // this path.
        MenuManager.Instance.currentMenuState = MenuStates.MoreCoins;
        PluginsManager.Flurry_LogEvent("OutOfMoneyPopUp_Yes");
        Debug.Log("Flurry: Apsalar:OutOfMoneyPopUp_Yes");
    }
    
    void PopupNoClicked()
    {
        // The flag is cleared first so the check in ContinueCountdownFinished passes and the game
        // ends.
        MenuManager.Instance.popupRef.isPopupShowing = false;
        ContinueCountdownFinished();
        PluginsManager.Flurry_LogEvent("OutOfMoneyPopUp_No");
        Debug.Log("Flurry: Apsalar:OutOfMoneyPopUp_No");
    }
}
