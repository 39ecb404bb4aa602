using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the menu screens. Each menu registers itself under its ID from InitializeMenu, which this
/// manager sends once at start. Setting currentMenuState hides the shown menu and shows the menu of
/// the new state; the states left are kept so ShowPreviousMenu can walk back. Opening the HUD
/// through currentMenuState starts a new run, while coming back to it through ShowPreviousMenu (from
/// the pause or continue menu) carries on with the run in progress.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;

    /// <summary>
    /// Every menu screen, the popup included. When left empty, the Menus among this object's
    /// children are used.
    /// </summary>
    public Menu[] menus;
    public HUDMenuScript hudRef;
    public PopUpMenuScript popupRef;
    public bool ShowDebugGUI = false;
    public bool TutorialReactivated = false;

    private Dictionary<string, Menu> registeredMenus = new Dictionary<string, Menu>();
    private List<MenuStates> menuHistory = new List<MenuStates>();
    private MenuStates _currentMenuState;
    private MenuStates _previousMenuState;
    private Menu shownMenu;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (menus == null || menus.Length == 0)
        {
            menus = GetComponentsInChildren<Menu>();
        }
        foreach (Menu menu in menus)
        {
            if (hudRef == null && menu is HUDMenuScript)
                hudRef = (HUDMenuScript)menu;
            if (popupRef == null && menu is PopUpMenuScript)
                popupRef = (PopUpMenuScript)menu;
            // InitializeMenu is protected, so it is reached by message, the way the engine reaches
            // Awake and Start. Each menu registers itself and then hides its own object.
            menu.SendMessage("InitializeMenu");
        }
    }

    public void AddMenu(string id, Menu menu)
    {
        registeredMenus[id] = menu;
    }

    public Menu CurrentMenu
    {
        get { return shownMenu; }
    }

    public MenuStates previousMenuState
    {
        get { return _previousMenuState; }
    }

    public MenuStates currentMenuState
    {
        get { return _currentMenuState; }
        set
        {
            // A new run has nothing to go back to; any other menu keeps the way back to the one it
            // replaces.
            if (value == MenuStates.HUD)
            {
                menuHistory.Clear();
            }
            else if (shownMenu != null && value != _currentMenuState)
            {
                menuHistory.Add(_currentMenuState);
            }
            SwitchTo(value, value == MenuStates.HUD);
        }
    }

    public void ShowPreviousMenu()
    {
        MenuStates back = _previousMenuState;
        if (menuHistory.Count > 0)
        {
            back = menuHistory[menuHistory.Count - 1];
            menuHistory.RemoveAt(menuHistory.Count - 1);
        }
        SwitchTo(back, false);
    }

    public void openMainMenu()
    {
        menuHistory.Clear();
        SwitchTo(MenuStates.MainMenu, false);
    }

    /// <summary>
    /// Play on the main menu: the tutorial starts straight on the HUD (as the pause menu's restart
    /// does); a normal run goes through the boost shop, whose Play opens the HUD.
    /// </summary>
    public void PlayButtonClicked()
    {
        DataManager.Instance.Play_StartGame();
        if (DataManager.Instance.isTutorialOn)
        {
            currentMenuState = MenuStates.HUD;
        }
        else
        {
            currentMenuState = MenuStates.PreGameBoostMenu;
        }
    }

    /// <summary>
    /// The player calls this once the death animation is over, and again on every frame while it
    /// lies below the track, so only the call made from the HUD opens the continue menu. The
    /// continue menu decides itself whether to offer a continue or end the run.
    /// </summary>
    public void AfterDeathMenuShowLogic()
    {
        if (_currentMenuState == MenuStates.HUD)
        {
            currentMenuState = MenuStates.ContinueMenu;
        }
    }

    public void OutOfMoneyPopup()
    {
        popupRef.ShowPopup("Not Enough Coins", "You don't have enough coins, get more?", OutOfMoneyYesClicked, null, PopUpType.YesNo);
    }

    void OutOfMoneyYesClicked()
    {
        currentMenuState = MenuStates.MoreCoins;
    }

    /// <summary>
    /// A menu's ShowMenu may switch again (the continue menu ends the run at once before the third
    /// death), so nothing is done after the new menu is shown.
    /// </summary>
    void SwitchTo(MenuStates state, bool startNewRun)
    {
        Menu leaving = shownMenu;
        _previousMenuState = _currentMenuState;
        _currentMenuState = state;
        shownMenu = GetMenu(state);

        if (leaving != null)
        {
            leaving.hidden = true;
        }
        if (startNewRun)
        {
            // The boost shop, the pause menu and the results all pause the game; the new run is
            // set up and let go before the HUD shows its values.
            DataManager.Instance.ResetGame();
            DataManager.Instance.isGamePaused = false;
        }
        if (shownMenu != null)
        {
            shownMenu.hidden = false;
        }
    }

    Menu GetMenu(MenuStates state)
    {
        string id = state.ToString();
        if (state == MenuStates.HUD)
            id = "HUDMenu";
        else if (state == MenuStates.MoreCoins)
            id = "MoreCoinsMenu";

        Menu menu;
        if (registeredMenus.TryGetValue(id, out menu))
            return menu;
        Debug.Log("MenuManager: no menu registered as " + id);
        return null;
    }
}
