/*
 * Shows the objectives completed recently, the next objective and the current multiplier.
 * InitializeMenu builds one prefab row per objective under objectivesGrid up front. Each ShowMenu
 * reuses the first rows for DataManager's recent achievements and hides the rest, so row i shows
 * recent achievement i rather than objective i. Button tweens follow the same pattern as the other
 * menus: hidden on show, brought back by TweenFinished.
 */
using UnityEngine;

public class ObjectivesCompletedMenuScript : Menu 
{
    UITweener MoreCoinsMenuTweener;
    bool isOpen;

    public UITweener[] AllMenuButtons;

    Vector3 defaultPosition;
    public ConditionBasedObjectEnablerScript[] AllObjectives;
    public UIScrollView scrollMenu;
    public UIGrid objScrollGrid;
    public Vector3 scrollDefaultPos;

    public ValueEditScript nextObjectiveTitle;
    public ValueEditScript nextObjectiveDetail;
    public ValueEditScript multipler;

    public GameObject objectivePrefab;
    public UIGrid objectivesGrid;

    ConditionBasedObjectEnablerScript tempObjective;
    GameObject tempGameObject;
    UIDragScrollView tempPanel;

    static int indexCounter = 0;


    string DebugInfo = " ";
    // Use this for initialization
    protected override void InitializeMenu ()
    {
        ID = "ObjectivesCompletedMenu";

        if (MenuManager.Instance != null)
            MenuManager.Instance.AddMenu(ID, this);

        Achievement[] answer = DataManager.Instance.GetObjectivesArray();
        AllObjectives = new ConditionBasedObjectEnablerScript[answer.Length];

        for (int i = 0; i < answer.Length; i++)
        {
            // Each row's UIDragScrollView is pointed at scrollMenu, so dragging a row scrolls the
            // list.
            tempGameObject = NGUITools.AddChild(objectivesGrid.gameObject, objectivePrefab);
            tempObjective = tempGameObject.GetComponent<ConditionBasedObjectEnablerScript>();
            tempPanel = tempGameObject.GetComponent<UIDragScrollView>();
            // Zero-padding keeps names in index order as text up to 99: index 3 gives
            // "Objective03", index 12 gives "Objective12".
            if (i < 10)
                tempObjective.gameObject.name = "Objective0" + i;
            else
                tempObjective.gameObject.name = "Objective" + i;
            tempPanel.scrollView = scrollMenu;
            tempObjective.index = i;
            AllObjectives[i] = tempObjective;
        }
        objectivesGrid.Reposition();
        scrollMenu.ResetPosition();

        // The menu is deactivated only after the rows are created and laid out. The tweener and
        // default position are read after that.
        NGUITools.SetActive(this.gameObject, false);

        MoreCoinsMenuTweener = this.gameObject.GetComponent<UITweener>();

        defaultPosition = this.gameObject.transform.position;
        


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

    /// <summary>
    /// Example: with 2 recent achievements and 10 rows, rows 0 and 1 show as earned with their
    /// descriptions and rows 2 to 9 are hidden.
    /// </summary>
    private void SetAllValues()
    {
        Achievement[] answer = DataManager.Instance.GetRecentAchievments();
        for (int i = 0; i < answer.Length; i++)
        {
            // Assumes there are no more recent achievements than objective rows; rows past the
            // recent count are hidden, so a row hidden after an earlier run is shown again here.
            AllObjectives[i].gameObject.SetActiveRecursively(true);
            AllObjectives[i].SetValue(true, string.Empty, answer[i].Description);

        }
        for (int i = answer.Length; i < AllObjectives.Length; i++)
        {
            AllObjectives[i].gameObject.SetActiveRecursively(false);
        }
        Achievement nextAchievment = DataManager.Instance.GetNextAchievement();
        nextObjectiveDetail.SetValue(nextAchievment.Description);
        // The title is blanked, so only the next objective's description appears.
        nextObjectiveTitle.SetValue(string.Empty);

        multipler.SetValue(DataManager.Instance.GetMultiplier().ToString());

        scrollMenu.ResetPosition();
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
        }
    }

    /// <summary>
    /// Returns to the previous menu; the click sound plays after the menu change.
    /// </summary>
    void NextBtnClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "BackBtnClicked";
            MenuManager.Instance.ShowPreviousMenu();
            DataManager.Instance.Play_ButtonClickSound();
        }
    }

}
