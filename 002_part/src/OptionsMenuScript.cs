/*
 * Runs the options screen. It registers itself with the menu manager, and on show it plays the
 * panel tween and copies the music, sound, tutorial and friend-marker settings from the data
 * manager into the controls. While the panel is open, TweenFinished reactivates and plays each
 * button tween. Toggle and volume callbacks write the player's changes back into the data manager,
 * and each volume handler skips its first call. Hiding sends OnClick to both toggles, restores the
 * start position, rewinds every tween and asks the data manager to check the tutorial setting.
 */
using UnityEngine;

public class OptionsMenuScript : Menu
{

    UITweener OptionsMenuTweener;
    bool isOpen;

    public UITweener[] AllMenuButtons;
    Vector3 defaultPosition;

    public ValueEditScript musicVolumnBar;
    public ValueEditScript soundVolumnBar;

    public LimitScrollBar tutorialScroll;
    public LimitScrollBar friendsMarkerScroll;

    public GameObject friendsMarkerTitle;
    public GameObject friendsMarkerTitleBg;

    public GameObject TestGUIBtn;
    string DebugInfo = " ";

    /// <summary>
    /// Each flag makes its volume handler ignore exactly one call, the first in this component's
    /// lifetime. Every later call writes the bar value through.
    /// </summary>
    bool isMusicGetFirst = true;
    bool isSoundGetFirst = true;
    protected override void InitializeMenu()
    {
        ID = "OptionsMenu";

        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }
        Debug.Log("OptionsMenuScripts:InitializeMenu");
        NGUITools.SetActive(gameObject, false);
        OptionsMenuTweener = gameObject.GetComponent<UITweener>();
        // The position is captured once at initialization, and HideMenu restores it each time the
        // panel closes.
        defaultPosition = gameObject.transform.position;

        // Wiring these here sends every toggle change straight to the data manager through the two
        // handlers below.
        tutorialScroll.onChange = OnTutorialChanged;
        friendsMarkerScroll.onChange = OnFriendsMarkerChanged;
    }
  
    public override void ShowMenu()
    {
        // The buttons stay hidden until TweenFinished turns them back on, so they do not show
        // before the panel has finished animating in.
        foreach (UITweener obj in AllMenuButtons)
        {
            obj.gameObject.SetActiveRecursively(false);
        }
        OptionsMenuTweener.Toggle();
        isOpen = true;
        OptionsMenuTweener.Play(isOpen);
        NGUITools.SetActive(gameObject, true);

        SetAllValues();
        DataManager.Instance.Play_MenuOpenSound();
        // The test button is turned off only when the debug GUI is disabled; otherwise its state
        // is left as it is.
        if (TestGUIBtn != null && !MenuManager.Instance.ShowDebugGUI)
            TestGUIBtn.SetActiveRecursively(false);
    }
    public override void HideMenu()
    {
        // DontRequireReceiver means no error is raised when a toggle object has no OnClick
        // handler.
        tutorialScroll.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        friendsMarkerScroll.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        gameObject.transform.position = defaultPosition;
        OptionsMenuTweener.ResetToBeginning();
        foreach (UITweener obj in AllMenuButtons)
        {
            obj.ResetToBeginning();
        }
        DataManager.Instance.CheckIfPlayerCancledTutorial();
        NGUITools.SetActive(gameObject, false);
    }

    private void SetAllValues()
    {
        musicVolumnBar.SetValue(DataManager.Instance.MusicValue);
        soundVolumnBar.SetValue(DataManager.Instance.SoundValue);
        tutorialScroll.SetValue(DataManager.Instance.isTutorialOn);
        friendsMarkerScroll.SetValue(DataManager.Instance.isFriendMarkerOn);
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
    public void OnTutorialChanged(bool status)
    {
        // TutorialReactivated is set only on an off-to-on change. For example, false→true sets it,
        // while true→true and true→false leave it untouched, so turning the tutorial off never
        // clears the flag.
        if (status != DataManager.Instance.isTutorialOn && status == true)
        {
            MenuManager.Instance.TutorialReactivated = true;
        }
        DataManager.Instance.isTutorialOn = status;
    }
    public void OnFriendsMarkerChanged(bool status)
    {
        DataManager.Instance.isFriendMarkerOn = status;
    }

    void BackBtnClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "BackBtnClicked";

            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.ShowPreviousMenu();
			
			PluginsManager.Flurry_LogEvent("OptionsMenu_Back");
			Debug.Log("Flurry: Apsalar:OptionsMenu_Back");
        }
     
    }
    public void OnMusicVolumnChange()
    {
        if (isMusicGetFirst)
        {
            isMusicGetFirst = false;
            return;
        }
        // UIProgressBar.current is the bar whose change event is being handled.
        DataManager.Instance.MusicValue = UIProgressBar.current.value;
    }
    public void OnSoundVolumnChange()
    {
        if (isSoundGetFirst)
        {
            isSoundGetFirst = false;
            return;
        }
        DataManager.Instance.SoundValue = UIProgressBar.current.value;
    }
}
