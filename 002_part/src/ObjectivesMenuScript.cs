/*
 * Lists every objective with its earned state and explains the multiplier the first time it opens.
 * InitializeMenu creates one row per entry of DataManager.GetObjectivesArray. Each ShowMenu
 * refreshes row i from entry i of a fresh call, so the array must not have more entries than it
 * had at initialization. DrawDebugGUI steps through objectives with the static indexCounter,
 * marking them earned or unearned through AchievementManager and redrawing the list.
 */
using UnityEngine;

public class ObjectivesMenuScript : Menu 
{
    UITweener MoreCoinsMenuTweener;
    bool isOpen;

    public UITweener[] AllMenuButtons;

    Vector3 defaultPosition;
  
    ConditionBasedObjectEnablerScript[] AllObjectives;
    public UIScrollView scrollMenu;
    public Vector3 scrollDefaultPos;

    public GameObject objectivePrefab;
    public UIGrid objectiveGrid;

    ConditionBasedObjectEnablerScript tempObjective;
    GameObject tempGameObject;

    /// <summary>
    /// Static, so the debug position is shared by every instance and survives the menu being shown
    /// again.
    /// </summary>
    static int indexCounter = 0;
    string DebugInfo = " ";
    // Use this for initialization
    protected override void InitializeMenu()
    {
        ID = "ObjectivesMenu";

        if (MenuManager.Instance != null)
            MenuManager.Instance.AddMenu(ID, this);

        MoreCoinsMenuTweener = this.gameObject.GetComponent<UITweener>();
        defaultPosition = this.gameObject.transform.position;

        Achievement[] answer = DataManager.Instance.GetObjectivesArray();
        AllObjectives = new ConditionBasedObjectEnablerScript[answer.Length];

        for (int i = 0; i < answer.Length; i++)
        {
            tempGameObject = NGUITools.AddChild(objectiveGrid.gameObject, objectivePrefab);
            tempObjective = tempGameObject.GetComponent<ConditionBasedObjectEnablerScript>();
            if (i < 10)
                tempObjective.gameObject.name = "Objective0" + i;
            else
                tempObjective.gameObject.name = "Objective" + i;
            // Rows start with the earned state from startup; SetAllValues refreshes it on every
            // show.
            tempObjective.SetValue(answer[i].Earned, string.Empty, answer[i].Description);
            tempObjective.index = i;
            AllObjectives[i] = tempObjective;
        }
        objectiveGrid.Reposition();
        scrollMenu.ResetPosition();
        NGUITools.SetActive(this.gameObject, false);
    }

    public override void ShowMenu()
    {
        isActive = true;
        foreach (UITweener u in AllMenuButtons)
        {
            u.gameObject.SetActiveRecursively(false);
        }

        MoreCoinsMenuTweener.Toggle();
        isOpen = true;
        MoreCoinsMenuTweener.Play(isOpen);

        NGUITools.SetActive(this.gameObject, true);

        SetAllValues();
        DataManager.Instance.Play_MenuOpenSound();
    }

    public override void HideMenu()
    {
        isActive = false;
        MoreCoinsMenuTweener.ResetToBeginning();

        foreach (UITweener u in AllMenuButtons)
        {
            u.ResetToBeginning();
        }

        NGUITools.SetActive(this.gameObject, false);
    }

    private void SetAllValues()
    {
        Achievement[] answer = DataManager.Instance.GetObjectivesArray();
        for (int i = 0; i < answer.Length; i++)
        {
            // Unearned objectives whose name contains "SECRET MULTIPLIER" are hidden. A hidden row
            // is shown again once it has been earned.
            if (answer[i].Name.Contains("SECRET MULTIPLIER") && !answer[i].Earned)
            {
                AllObjectives[i].gameObject.SetActiveRecursively(false);
            }
            else
            {
                AllObjectives[i].gameObject.SetActiveRecursively(true);
                AllObjectives[i].SetValue(answer[i].Earned, string.Empty, answer[i].Description);
            }
              

        }
        scrollMenu.ResetPosition();

        // The popup shows once. The key is written before the popup appears and stays until
        // PlayerPrefs is cleared, for example by the main menu's DeletePrefs debug button.
        if(!PlayerPrefs.HasKey("isMultiplierPopupShown"))
        {
             PlayerPrefs.SetInt("isMultiplierPopupShown", 1);
             MenuManager.Instance.popupRef.ShowPopup(string.Empty, "Complete these objectives to permanently increase your multiplier and score even higher!", null, null, PopUpType.Ok, 
                 PopUpSize.Normal, "Yes", "No", "Ok");
        }
    }

    void TweenFinished()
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
        if (isActive)
        {
            // indexCounter walks the objectives in order. Obj Complete marks indexCounter earned
            // and advances, allowed from 0 to Length-1. Obj Uncomplete un-earns indexCounter-1 and
            // steps back, allowed from 1 to Length. With 3 objectives, three completes earn 0, 1
            // and 2 and leave the counter at 3, where further completes are ignored; one
            // uncomplete then un-earns 2.
            GUI.Label(new Rect(0, Screen.height / 2 - 50, 110, 50), "index Counter : " + indexCounter.ToString());
            if (GUI.Button(new Rect(0, Screen.height / 2 - 25, 100, 50), "Obj Complete"))
            {
                if (indexCounter < AllObjectives.Length && indexCounter >= 0)
                {
                    AchievementManager.Instance.SetAchievement(indexCounter, true);
                    SetAllValues();
                    indexCounter++;
                }
                // Runs even when the counter was out of range and nothing changed.
                ResetScrollMenu();
            }

            if (GUI.Button(new Rect(Screen.width - 100, Screen.height / 2 - 25, 100, 50), "Obj Uncomplete"))
            {
                if (indexCounter <= AllObjectives.Length && indexCounter > 0)
                {
                    AchievementManager.Instance.SetAchievement(indexCounter - 1, false);
                    SetAllValues();
                    indexCounter--;
                }
                ResetScrollMenu();
            }

            if (GUI.Button(new Rect(0, Screen.height * 0.75f - 25, 100, 50), "ResetObjectives"))
            {
                // Clears every achievement and the counter together, so the two stay in step.
                AchievementManager.Instance.ResetAllAchievementsToUnEarned();
                SetAllValues();
                indexCounter = 0;
                ResetScrollMenu();
            }

            // Advances without changing any earned state, so a later Obj Uncomplete un-earns the
            // skipped objective.
            if (GUI.Button(new Rect(Screen.width - 100, Screen.height * 0.75f - 25, 100, 50), "SkipObjective"))
            {
                if (indexCounter < AllObjectives.Length && indexCounter >= 0)
                {
                    indexCounter++;
                }
            }
        }
    }

    void ResetScrollMenu()
    {
        scrollMenu.ResetPosition();
    }

    void BackBtnClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "BackBtnClicked";

            MenuManager.Instance.ShowPreviousMenu();
            DataManager.Instance.Play_ButtonClickSound();
        }
        // The analytics event is logged even when MenuManager is missing.
        PluginsManager.Flurry_LogEvent("Multipliers_Back");
        Debug.Log("Flurry: Apsalar:Multipliers_Back");
    }
}
