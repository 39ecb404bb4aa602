/*
 * Drives the in-game HUD: score, coins, bonus meters, multipliers, power-up buttons, tutorial
 * hints, banners and dust effects. ShowMenu resets the counters, attaches the dust particles to
 * the player, hides transient elements and starts a resume countdown when needed. Gameplay code
 * then calls the public Set and Show methods to update it. A double tap, seen through the
 * FingerGestures tap event, spends the wings resurrection while the game is being played. Timed
 * effects use Invoke and CancelInvoke by method name, so a renamed method silently breaks its
 * timer.
 */
using UnityEngine;

public class HUDMenuScript : Menu
{
    /// <summary>
    /// Taken from this same GameObject in InitializeMenu and checked for null before use, so the
    /// HUD still works without a tweener.
    /// </summary>
    private UITweener HUDMenuTweener;
    /// <summary>
    /// Set in ShowMenu; TweenFinished only re-shows the menu buttons while it is true.
    /// </summary>
    private bool isOpen;
    public UITweener[] AllMenuButtons;
    Vector3 defaultPosition;
    /// <summary>
    /// True only from ShowMenu until the next ShowWings call, which uses it to keep the wings sound
    /// from playing when the HUD first opens.
    /// </summary>
    private bool activeFromMenu;
    //UI Elements
    public ValueEditScript scoreCount;
    public ValueEditScript coinsCount;
    public ValueEditScript bonusMeter1;
    public ValueEditScript bonusMeter2;
    public UITweener bonusScore;
    public GameObject dustParticles;
    GameObject dustParticlesObj;
    public CountDownScript CountDown;
    public UITweener achivementTweener;
    public UILabel achivementsMsgLable;
    public UILabel tutorialMsg;
    public UILabel tutorialFlyingMsg;
    public GameObject tiledPhoneSprite;
    public UITweener[] tutorialArrowsTweener;
    public UITweener tutorialFlyingMsgTween;
    public UITweener HighScoreObject;
    public FlyingCoinGeneratorScript flyingCoinsObj;
    public GameObject wingsSprite;
    public GameObject boostSprite;
    public GameObject megaBoostSprite;
    public ValueEditScript objectiveMultiplier;
    public ValueEditScript thisRunMultiplier;
    public ValueEditScript multiplierGain;
    public int[] milestonesLimit;
    private int mileStoneCompleted = 0;
    private int previousMilestone = 0;
    public Vector3 dustPosDefault;
    public Vector3 dustPosOnTrip;
    public Vector3 dustPosOnDeath;
    public UISpriteAnimation multiplierBurnSprite;
    public UISpriteAnimation multiplierFireWorkSprite;
    UILabel topTitle;
    public GameObject SkipTutorialBtn;
    /// <summary>
    /// Next realtime at which SetScore may send a score upstream. ShowMenu resets it to 0 so the
    /// first score of a run is sent at once.
    /// </summary>
    public float targetTimeToSendScoreToNP = 0;
    /// <summary>
    /// Blocks double taps for one second from the latest call. Cancelling the pending reset first
    /// extends the window: calls at t = 0 and t = 0.8 keep taps ignored until t = 1.8.
    /// </summary>
    internal void IgnoreDoubleTouch()
    {
        CancelInvoke("ResetDoubleTap");
        ignoreDoubleTap = true;
        Invoke("ResetDoubleTap", 1.0f);
    }
    void ResetDoubleTap()
    {
        ignoreDoubleTap = false;
    }
    
    protected override void InitializeMenu()
    {
        ID = "HUDMenu";
        ignoreDoubleTap = false;
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }
        NGUITools.SetActive(this.gameObject, false);
        HUDMenuTweener = this.gameObject.GetComponent<UITweener>();
        if (tutorialFlyingMsg != null)
        {
            tutorialFlyingMsgTween = tutorialFlyingMsg.gameObject.GetComponent<UITweener>();
        }
        defaultPosition = gameObject.transform.position;
        FingerGestures.OnTap += FingerGestures_OnTap;
        // Created once and reused; ShowMenu reparents it under the player each run, and
        // Enable/DisableDust only toggle it.
        dustParticlesObj = Instantiate(dustParticles) as GameObject;
        dustParticlesObj.SetActiveRecursively(false);
        // Shared by ShowHighScore and ShowFriendMakerTitle, which each overwrite the text before
        // playing the same tween.
        topTitle = HighScoreObject.gameObject.GetComponent<UILabel>();
    }
    
    bool ignoreDoubleTap;
    private void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
    {
        // Acts only on a tap whose count is 2 and only outside an IgnoreDoubleTouch window.
        if ((tapCount == 2) && (!ignoreDoubleTap))
        {
            Debug.Log("Time Taken For Double Tap : " + (Time.time - GameManager.Instance.Player.SingleTapTime));
            OnDoubleTap(fingerPos);
        }
    }

    private void OnDoubleTap(Vector2 fingerPos)
    {
        // Wings may be spent only on the HUD screen, in the "playingGame" state, with player input
        // enabled.
        if (MenuManager.Instance.currentMenuState != MenuStates.HUD)
        {
            return;
        }
        if ((GameManager.Instance == null) || (GameManager.Instance.currentState == null) || (GameManager.Instance.currentState.Name != "playingGame") || (!GameManager.Instance.PlayerController.enablePlayerInput))
        {
            return;
        }
        // All three must hold: DataManager reports wings, the HUD is showing them (ShowWings ran
        // and disableWings has not), and no resurrection is already active. The resurrection
        // power-up is then started with a 30f duration and the wing is consumed.
        if (DataManager.Instance.CheckWings() && showingWings && !PowerUpsManager.Instance.IsRessurectionActivated)
        {
            SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ResurrectionUsed, false);
            PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection, 30f);
            DataManager.Instance.WingsUsed();
            Debug.Log("Double TAP recieved: Wings Used!");
        }
    }

    public  override void ShowMenu()
    {
        if (DataManager.Instance.IsPlayingBackgroundSound())
        {
            DataManager.Instance.Pause_BGSound();
        }
        targetTimeToSendScoreToNP = 0;
        
        // Set before ShowWings runs below, so the purchase check here shows the wings without
        // playing their activation sound.
        activeFromMenu = true;
        ResetMeter();
        // Fixed offset from the player, turned 180 degrees about y; ShowDust later moves it to the
        // preset positions for each effect.
        dustParticlesObj.transform.parent = GameManager.Instance.Player.transform;
        dustParticlesObj.transform.localPosition = new Vector3(0, 0.25f, -0.25f);
        dustParticlesObj.transform.localEulerAngles = new Vector3(0, 180, 0);
        SetThisRunMultiplier(DataManager.Instance.thisRunMultiplier);
        ResetStats();
        isOpen = true;
        NGUITools.SetActive(this.gameObject, true);
        DisableObjectsNotNeeded();
        // The buttons start hidden; TweenFinished turns them on and plays their tweens once the
        // HUD is open.
        foreach (UITweener menu in AllMenuButtons)
        {
            menu.gameObject.SetActiveRecursively(false);
        }
        if (HUDMenuTweener != null)
        {
            HUDMenuTweener.Toggle();
            HUDMenuTweener.Play(isOpen);
        }
        // A resumed game gets a countdown; its ResumeGame callback unpauses and clears
        // isGameWasResumed.
        if (DataManager.Instance.isGameWasResumed)
        {
            StartCountDown();
        }
        boostSprite.SetActiveRecursively(false);
        megaBoostSprite.SetActiveRecursively(false);
        
        //Check if Wings is purchased
        if (DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount > 0)
        {
            ShowWings();
        }	
		
        // SetCoins also refreshes both bonus meters and can raise the run multiplier, so the HUD
        // starts with the meter state of the current run.
        SetCoins(GameManager.Instance.CoinsCollected);
    }
    
    public override void HideMenu()
    {
        // Restores the saved position and rewinds every tween, so the next ShowMenu plays them
        // from the start.
        gameObject.transform.position = defaultPosition;
        if (HUDMenuTweener != null)
        {
            HUDMenuTweener.ResetToBeginning();
        }
        foreach (UITweener menu in AllMenuButtons)
        {
            menu.ResetToBeginning();
        }
        NGUITools.SetActive(this.gameObject, false);
    }
    
    public void DisableObjectsNotNeeded()
    {
        SkipTutorialBtn.SetActiveRecursively(false);
        tutorialMsg.text = string.Empty;
        NGUITools.SetActive(multiplierGain.gameObject, false);
        NGUITools.SetActive(CountDown.gameObject, false);
        NGUITools.SetActive(tutorialMsg.gameObject, false);
        // The achievement message is hidden through its label's parent, which hides the whole
        // banner rather than only the text.
        NGUITools.SetActive(achivementsMsgLable.gameObject.transform.parent.gameObject, false);
        NGUITools.SetActive(tutorialFlyingMsg.gameObject, false);
        NGUITools.SetActive(tiledPhoneSprite.gameObject, false);
        NGUITools.SetActive(HighScoreObject.gameObject, false);
        NGUITools.SetActive(bonusScore.gameObject, false);
        NGUITools.SetActive(wingsSprite.gameObject, false);
        NGUITools.SetActive(multiplierBurnSprite.gameObject, false);
        NGUITools.SetActive(multiplierFireWorkSprite.gameObject, false);
        foreach (UITweener tween in tutorialArrowsTweener)
        {
            NGUITools.SetActive(tween.gameObject, false);
        }
    }
    private bool utilityTempStatusBool;
    private bool boostWasTrue;
    public void SetUtilities()
    {
        // A boost button is shown only for a utility with purchasedCount above zero. When both are
        // shown they sit at x = -100 and x = 100; otherwise both are centred at x = 0.
        utilityTempStatusBool = DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount > 0 ? true : false;
        NGUITools.SetActive(boostSprite.gameObject, utilityTempStatusBool);
        boostWasTrue = utilityTempStatusBool;
        utilityTempStatusBool = DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount > 0 ? true : false;
        NGUITools.SetActive(megaBoostSprite.gameObject, utilityTempStatusBool);
        if(boostWasTrue && utilityTempStatusBool)
        {
            boostSprite.gameObject.transform.localPosition = new Vector3(-100, boostSprite.gameObject.transform.localPosition.y, 
                                                                         boostSprite.gameObject.transform.localPosition.z);
            megaBoostSprite.gameObject.transform.localPosition = new Vector3(100, megaBoostSprite.gameObject.transform.localPosition.y, 
                                                                         megaBoostSprite.gameObject.transform.localPosition.z);
        }
        else
        {
            boostSprite.gameObject.transform.localPosition = new Vector3(0, boostSprite.gameObject.transform.localPosition.y, 
                                                                         boostSprite.gameObject.transform.localPosition.z);
            megaBoostSprite.gameObject.transform.localPosition = new Vector3(0, megaBoostSprite.gameObject.transform.localPosition.y, 
                                                                         megaBoostSprite.gameObject.transform.localPosition.z);
        }
    }
    
    /// <summary>
    /// The burn sprite hides itself after 0.5 s unless false is passed; it then stays on until
    /// DisableMultiplierBurn is called.
    /// </summary>
    public void ShowMultiplierBurn(bool disableAfterDelay = true)
    {
        multiplierBurnSprite.gameObject.SetActiveRecursively(true);
        if (disableAfterDelay)
        {
            Invoke("DisableMultiplierBurn", 0.5f);
        }
    }
    
    public void DisableMultiplierBurn()
    {
        multiplierBurnSprite.gameObject.SetActiveRecursively(false);
    }
    
    public void SetObjectiveMultiplier(int value)
    {
        // A value of 3 is shown as "3x+".
        objectiveMultiplier.SetValue(value.ToString() + "x+");
    }
    
    public void DisableMultiplierFireWork()
    {
        NGUITools.SetActive(multiplierFireWorkSprite.gameObject, false);
    }
    
    public void SetThisRunMultiplier(int value)
    {
        thisRunMultiplier.SetValue(value.ToString());
        NGUITools.SetActive(multiplierFireWorkSprite.gameObject, true);
        // The firework sprite stays on for 0.75 s after each new multiplier value.
        Invoke("DisableMultiplierFireWork", 0.75f);
    }
    
    public void ResetThisRunMultiplier()
    {
        // DontRequireReceiver means no error is raised if nothing on that object handles
        // ResetValue.
        thisRunMultiplier.SendMessage("ResetValue", SendMessageOptions.DontRequireReceiver);
    }
    
    public void ShowMultiplierGain()
    {
        NGUITools.SetActive(multiplierGain.gameObject, true);
        multiplierGain.SetValue("+1");
    }
    
    public void ShowWings()
    {
        // showingWings becomes true even when nothing is purchased; the sprite's visibility and
        // the sound still depend on CheckWings.
        showingWings = true;
        if (CheckWings() && !activeFromMenu)
        {
            DataManager.Instance.Play_ActiveWingsSound();
        }
        activeFromMenu = false;
        NGUITools.SetActive(wingsSprite.gameObject, CheckWings());
    }
    
    public bool CheckWings()
    {
        // Writes the same scratch field used by SetUtilities before returning it.
        utilityTempStatusBool = DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount > 0 ? true : false;
        return utilityTempStatusBool;
    }
    
    public void disableWings()
    {
        showingWings = false;
        NGUITools.SetActive(wingsSprite.gameObject, false);
    }
    
    public void StartCountDown()
    {
        CountDown.gameObject.SetActiveRecursively(true);
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.CountDown);
        CountDown.StartCountDown();
        // ResumeGame is taken off first, so however many countdowns ran it is on the delegate once.
        CountDown.CountDownFinishedDelegate -= ResumeGame;
        CountDown.CountDownFinishedDelegate += ResumeGame;
    }
    
    void ResumeGame()
    {
        DataManager.Instance.ResumeGame();
        DataManager.Instance.isGameWasResumed = false;
    }
    
    public void SetScore(int val)
    {
        // Sends the score at most once every 2 real seconds, while the label updates on every
        // call. With target 0 and calls at 0.0, 1.0 and 2.5 s, scores are sent at 0.0 and 2.5
        // only.
        if (targetTimeToSendScoreToNP < Time.realtimeSinceStartup) {
            PluginsManager.NextPeer_UpdateScore(val);
            targetTimeToSendScoreToNP = Time.realtimeSinceStartup + 2f;
        }
        scoreCount.SetValue(val.ToString());
    }
    private bool showingWings = false;
    public void SetCoins(int val)
    {
        coinsCount.SetValue(val.ToString());
        // The float casts avoid integer division: a fill of 30 of 50 gives 0.6, not 0. The second
        // meter shows a streak out of 4, so a streak of 2 gives 0.5.
        bonusMeter1.SetValue(((float)(BonusMeter.Instance.MeterFilledValue) / (float)(BonusMeter.Instance.MeterMaxValue)));
        bonusMeter2.SetValue(BonusMeter.Instance.MeterFillStreak / 4f);
        // Holds when the filled value is an exact multiple of the maximum and the streak is
        // non-zero. For example, a maximum of 50 with 100 filled and a streak of 2 raises the
        // multiplier. A fill of 0 also passes the modulo, so then the streak alone decides.
        if(((BonusMeter.Instance.MeterFilledValue % BonusMeter.Instance.MeterMaxValue) == 0) && (BonusMeter.Instance.MeterFillStreak != 0))
        {
            DataManager.Instance.thisRunMultiplier++;
            ShowMultiplierGain();
        }
    }
    
    public void ShowBonusScore(int val)
    {
        NGUITools.SetActive(bonusScore.gameObject, true);
        bonusScore.SendMessage("SetValue", val.ToString(), SendMessageOptions.DontRequireReceiver);
        // Reset, Toggle and Play restart the tween from the beginning, so repeated calls replay
        // the animation.
        bonusScore.ResetToBeginning();
        bonusScore.Toggle();
        bonusScore.Play(true);
    }
    
    public void ShowHighScore()
    {
        // No high-score banner is shown when returning from the continue dialog.
        if (MenuManager.Instance.previousMenuState == MenuStates.ContinueMenu)
        {
            return;
        }
        topTitle.text = "*High Score*";
        NGUITools.SetActive(HighScoreObject.gameObject, true);
        HighScoreObject.ResetToBeginning();
        HighScoreObject.Toggle();
        HighScoreObject.Play(true);
    }
    
    public void ShowFriendMakerTitle(string FriendName)
    {
        topTitle.text = "You passed\n" + FriendName + "!";
        NGUITools.SetActive(HighScoreObject.gameObject, true);
        HighScoreObject.ResetToBeginning();
        HighScoreObject.Toggle();
        HighScoreObject.Play(true);
    }
    TranslatePositionScript _test;
    public TranslatePositionScript test
    {
        get
        {
            // Looked up lazily and cached; if the component is missing, the lookup repeats on
            // every access.
            if (_test == null)
            {
                _test = achivementTweener.gameObject.GetComponent<TranslatePositionScript>();
            }
            return _test;
        }
    }
    public void ShowAchievmentMsg(string textToShow)
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.MileMarker);
        achivementsMsgLable.text = textToShow;
        NGUITools.SetActive(achivementTweener.gameObject, true);
        achivementTweener.ResetToBeginning();
        achivementTweener.Toggle();
        achivementTweener.Play(true);
    }
    
    public void ShowTutorialFlyingMsg(string textToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            NGUITools.SetActive(tutorialFlyingMsg.gameObject, true);
            tutorialFlyingMsg.text = textToShow;
            tutorialFlyingMsgTween.ResetToBeginning();
            tutorialFlyingMsgTween.Toggle();
            tutorialFlyingMsgTween.Play(true);
        }
    }
    
    public void ShowTutoiralMsg(string textToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            Debug.Log("ShowTutorialMsgCalled");
            NGUITools.SetActive(tutorialMsg.gameObject, true);
            tutorialMsg.text = textToShow;
        }
    }
    
    /// <summary>
    /// Unlike ShowTutoiralMsg, this ignores isTutorialOn, so the closing message appears after the
    /// tutorial is skipped.
    /// </summary>
    public void ShowTutorialEndOnSkip(string textToShow)
    {
        NGUITools.SetActive(tutorialMsg.gameObject, true);
        tutorialMsg.text = textToShow;
    }
    
    public void ShowTutorialEndOnSkip(string textToShow, float timeToShow)
    {
        // Cancels earlier hide timers so a previous message's timer cannot hide this one before
        // timeToShow.
        CancelInvoke("DisableTutorialMsg");
        ShowTutorialEndOnSkip(textToShow);
        Invoke("DisableTutorialMsg", timeToShow);
    }
    
    public void ShowTutoiralMsg(string textToShow, float timeToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            // As in the skip version, earlier hide timers are cancelled so an older timer cannot
            // close this message before timeToShow.
            CancelInvoke("DisableTutorialMsg");
            ShowTutoiralMsg(textToShow);
            Invoke("DisableTutorialMsg", timeToShow);
        }
    }
    
    void DisableTutorialMsg()
    {
        NGUITools.SetActive(tutorialMsg.gameObject, false);
    }
    
    public void ShowArrow(TutorialArrowsOptions ArrowToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            Debug.Log("HudMenuScript::ShowArrow:ArrowToShow : " + ArrowToShow);
            // The enum value indexes the array directly, so tutorialArrowsTweener must be ordered
            // to match TutorialArrowsOptions.
            UITweener arrow = tutorialArrowsTweener[(int)ArrowToShow];
            NGUITools.SetActive(arrow.gameObject, true);
            arrow.ResetToBeginning();
            arrow.Toggle();
            arrow.Play(true);
        }
    }
    
    public void ShowTiledPhone()
    {
        if (DataManager.Instance.isTutorialOn)
        {
            NGUITools.SetActive(tiledPhoneSprite.gameObject, true);
        }
    }
    
    public void ShowDust(DustCategories type)
    {
        // Cancels a pending hide so an earlier short effect cannot cut off this one; a pending
        // EnableDust from an OnDeath call is not cancelled.
        CancelInvoke("DisableDust");
        
        switch (type)
        {
            // Sliding dust has no timer and stays on until DisableDust runs or a timed effect ends
            // it.
            case DustCategories.OnSlide:
                dustParticlesObj.transform.localPosition = dustPosDefault;
                EnableDust();
                break;
                
            case DustCategories.OnJump:
                dustParticlesObj.transform.localPosition = dustPosDefault;
                EnableDust();
                Invoke("DisableDust", 0.5f);
                break;
            case DustCategories.OnTrip:
                dustParticlesObj.transform.localPosition = dustPosOnTrip;
                EnableDust();
                Invoke("DisableDust", 0.5f);
                break;
            // Death dust appears after 0.25 s and is hidden at 1 s, so it is visible for 0.75 s.
            case DustCategories.OnDeath:
                dustParticlesObj.transform.localPosition = dustPosOnDeath;
                Invoke("EnableDust", 0.25f);
                Invoke("DisableDust", 1f);
                break;
            default:
                break;
        }    
    }
    public void EnableDust()
    {
        // The active checks skip the recursive toggle when the object is already in the wanted
        // state.
        if (!dustParticlesObj.active)
        {
            dustParticlesObj.SetActiveRecursively(true);
        }
    }
    public void DisableDust()
    {
        if (dustParticlesObj.active)
        {
            dustParticlesObj.SetActiveRecursively(false);
        }
    }

    public void ResetMeter()
    {
        bonusMeter1.SetValue(0.0f);
        bonusMeter2.SetValue(0.0f);
        // Only reset here; no method in this class reads the milestone fields.
        mileStoneCompleted = 0;
        previousMilestone = 0;
    }
    
    private void ResetStats()
    {
        scoreCount.SetValue("0");
        coinsCount.SetValue("0");
    }
    
    public void ShowFlyingCoin(CoinSpawner.CoinSpawnerLevels CoinLevel)
    {
        // The level is passed as an int through SendMessage; nothing happens if the generator has
        // no InstantiateCoin receiver.
        flyingCoinsObj.gameObject.SendMessage("InstantiateCoin", (int)CoinLevel, SendMessageOptions.DontRequireReceiver);
    }
    
    void TweenFinished()
    {
        // Only when the HUD is open are the menu buttons activated, enabled and played forward.
        if (isOpen)
        {
            foreach (UITweener menu in AllMenuButtons)
            {
                menu.gameObject.SetActiveRecursively(true);
                menu.enabled = true;
                menu.Play(true);
            }
        }
        else
        {
        }
    }
    
    string DebugInfo = " ";
    public override void DrawDebugGUI()
    {
        
    }

    void PauseButtonClicked()
    {
        // Each HUD button first pauses shuriken throwing briefly, so the tap is not also taken as
        // a throw.
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        // Pausing needs canShowPauseMenu, while the analytics event below is logged for every
        // click.
        if ((MenuManager.Instance != null) && (DataManager.Instance.canShowPauseMenu) )
        {
            DebugInfo = "BackBtnClicked";
            DataManager.Instance.Pause_BGSound();
            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.PauseMenu;
        }
        PluginsManager.Flurry_LogEvent("HudMenu_Pause");
        Debug.Log("Flurry: Apsalar:HudMenu_Pause");
    }
    
    void BoostClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        Debug.Log("HudMenuScript::BoostClicked");
        if (DataManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.BoostUsed();
            AchievementManager.Instance.SetAchievmentCompleted("Use a Ninja Dash Powerup");
            // One boost use hides both boost buttons and resets enemies; MegaBoostClicked does the
            // same without the achievement.
            NGUITools.SetActive(boostSprite.gameObject, false);
            NGUITools.SetActive(megaBoostSprite.gameObject, false);
            EnemiesHandlerScript.Instance.Reset();
        }
        PluginsManager.Flurry_LogEvent("HudMenu_Boost");
        Debug.Log("Flurry: Apsalar:HudMenu_Boost");
    }
    
    private void MegaBoostClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        Debug.Log("HudMenuScript::MegaBoostClicked");
        if (DataManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.MegaBoostUsed();
            NGUITools.SetActive(boostSprite.gameObject, false);
            NGUITools.SetActive(megaBoostSprite.gameObject, false);
            EnemiesHandlerScript.Instance.Reset();
        }
        PluginsManager.Flurry_LogEvent("HudMenu_MegaBoost");
        Debug.Log("Flurry: Apsalar:HudMenu_MegaBoost");
    }
    
    void SkipTutorialButtonClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        TutorialManager.Instance.SkipTutorial();
        tutorialMsg.gameObject.SetActiveRecursively(false);
        tutorialFlyingMsg.gameObject.SetActiveRecursively(false);
        tiledPhoneSprite.gameObject.SetActiveRecursively(false);
        for (int i = 0; i < tutorialArrowsTweener.Length; i++)
        {
            tutorialArrowsTweener[i].gameObject.SetActiveRecursively(false);
        }
        // Shows the closing message for 2 s and turns auto-run on; ResetAutoRun turns it off after
        // the same 2 s.
        ShowTutorialEndOnSkip("Good Luck\nNow You are\nready To Play", 2f);
        GameManager.Instance.RunInAutoMode = true;
        Invoke("ResetAutoRun", 2f);
    }
    
    void ResetAutoRun()
    {
        GameManager.Instance.RunInAutoMode = false;
    }
}
