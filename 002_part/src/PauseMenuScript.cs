/*
 * Shows the pause screen during a run. On show it marks the game as paused, fills in the score,
 * distance, coin, multiplier and next-achievement labels, plays the panel tween, stops the
 * countdown sound and hides the recording UI. The main-menu and new-game buttons only open a
 * yes/no popup; the popup's Yes callback runs GoBackToMainMenu or ResetRun, and No just closes it.
 * Resume restores the background sound, sets isGameWasResumed and returns to the previous menu.
 * TweenFinished reveals the buttons once the panel tween ends while the menu is open.
 */
using UnityEngine;

public class PauseMenuScript : Menu
{

    UITweener PauseMenuTweener;
    bool isOpen;

    public UITweener[] AllMenuButtons;
    Vector3 defaultPosition;

    public ValueEditScript thisRunScore;
    public ValueEditScript thisRunDistance;
    public ValueEditScript thisRunCoins;
    public ValueEditScript multiplyer;
    public ValueEditScript NextObjectTitle;
    public ValueEditScript NextObjectDetail;
    public GameObject kamcordUI;
    string DebugInfo = " ";
    protected override void InitializeMenu()
    {
        ID = "PauseMenu";

        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        NGUITools.SetActive(gameObject, false);
        PauseMenuTweener = gameObject.GetComponent<UITweener>();
        defaultPosition = gameObject.transform.position;

        
    }
  

    public override void ShowMenu()
    {
        if (DataManager.Instance != null)
        {
            DataManager.Instance.isGamePaused = true;
        }
        // The labels are filled before the panel is activated, so its first visible frame already
        // shows this run's numbers.
        SetAllValues();
        foreach (UITweener obj in AllMenuButtons)
        {
            obj.gameObject.SetActiveRecursively(false);
        }
        PauseMenuTweener.Toggle();
        isOpen = true;
        PauseMenuTweener.Play(isOpen);
        NGUITools.SetActive(gameObject, true);
        // Stopping the countdown keeps its sound from playing on under the pause screen.
        SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.CountDown);
        DataManager.Instance.Play_MenuOpenSound();

        NGUITools.SetActive(kamcordUI, false);


    }
    public override void HideMenu()
    {
        gameObject.transform.position = defaultPosition;
        PauseMenuTweener.ResetToBeginning();
        foreach (UITweener obj in AllMenuButtons)
        {
            obj.ResetToBeginning();
        }
        NGUITools.SetActive(gameObject, false);
    }

    private void SetAllValues()
    {
        // The format groups thousands with the current culture's separator and always prints at
        // least one digit. For example, 1234567 becomes "1,234,567" and 0 becomes "0".
        thisRunScore.SetValue(string.Format("{0:#,###0}",DataManager.Instance.thisRunScore));
        // The distance gets a metre suffix, so 2500 is shown as "2,500m".
        thisRunDistance.SetValue(string.Format("{0:#,###0}",DataManager.Instance.thisRunDistance) + "m");
        thisRunCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.thisRunCoins));
        multiplyer.SetValue(DataManager.Instance.GetMultiplier().ToString()+"x");
        Achievement nextAcheivenment = DataManager.Instance.GetNextAchievement();
        // The title label is cleared, and only the next achievement's description is shown.
        NextObjectTitle.SetValue(string.Empty);
        NextObjectDetail.SetValue(nextAcheivenment.Description);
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
        }
        else
        {

        }
    }

    public override void DrawDebugGUI()
    {
    }    
    void MainMenuClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            
            // The flag is cleared before the popup is answered, so it stays false even if the
            // player then picks No.
            DataManager.Instance.isGameWasResumed = false;
            // A null No callback means choosing No only closes the popup and leaves the pause menu
            // underneath.
            MenuManager.Instance.popupRef.ShowPopup("Exit Game?", "All data of this run will be\nlost. Do you want to exit?", GoBackToMainMenu, null, PopUpType.YesNo);
        }

        // These analytics lines sit outside the manager check, so the event is logged even when no
        // menu manager exists.
        PluginsManager.Flurry_LogEvent("PauseMenu_MainMenu");
        Debug.Log("Flurry: Apsalar:PausetMenu_MainMenu");
    }
    void GoBackToMainMenu()
    {
        if (PluginsManager.isNextPeerToRun)
            PluginsManager.NextPeer_UserWishesToExit();
        // Enemies are reset before the main menu opens, so none carry over into the next run.
        EnemiesHandlerScript.Instance.Reset();
        DataManager.Instance.OpenMainMenu();
    }
    void NewGameClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.isGameWasResumed = false;

            MenuManager.Instance.popupRef.ShowPopup("Restart Game?", "All data of this run will be\nlost. Do you want to restart?", ResetRun, null, PopUpType.YesNo);
           
        }
        PluginsManager.Flurry_LogEvent("PauseMenu_NewGame");
        Debug.Log("Flurry: Apsalar:PausetMenu_NewGame");
    }
    void ResetRun()
    {
        EnemiesHandlerScript.Instance.Reset();
        GameManager.Instance.Player.DisableShurikanThrowForSometime();

        // The current game state's name decides where play resumes. From the tutorial, the
        // tutorial is cancelled and play goes straight back to the HUD. From a normal run,
        // NextPeer is told the user is exiting if it is running, and the pre-game boost menu is
        // shown.
        if (GameManager.Instance.currentState.Name == "playingTutorial")
        {
            TutorialManager.Instance.TutorialCancelled();
			MenuManager.Instance.currentMenuState = MenuStates.HUD;
        }
        else
        {
            if(PluginsManager.isNextPeerToRun)
                PluginsManager.NextPeer_UserWishesToExit();
			MenuManager.Instance.currentMenuState = MenuStates.PreGameBoostMenu;
        }
        // Background sound is resumed on both paths.
        DataManager.Instance.Resume_BGSound();
    }
    void ResumeClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Resume_BGSound();
            DataManager.Instance.Play_ButtonClickSound();

            // True here and false on the exit and restart paths, which marks how the pause ended.
            DataManager.Instance.isGameWasResumed = true;

            MenuManager.Instance.ShowPreviousMenu();
        }

        PluginsManager.Flurry_LogEvent("PauseMenu_Resume");
        Debug.Log("Flurry: Apsalar:PausetMenu_Resume");
    }

    public void OnRecordActivate()
    {
        
    }
}
