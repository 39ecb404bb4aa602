/*
 * Provides a QA page drawn with Unity's immediate-mode GUI in DrawDebugGUI, which switches between
 * two pages through currentState. The main page edits a local copy of the minimum death count
 * before the review popup and copies it to the game manager only when Apply is pressed. It also
 * shows the death counter and opens the analytics console. The console page shows the game
 * manager's analytics text in a scroll view and offers Clear and a button back to the main page.
 */
using UnityEngine;

public class QAMenuScript : Menu
{
	
	int MinDeathValChanger;
    QAStatesMenu currentState;
    Vector2 scrollPosition = Vector2.zero;
    protected override void InitializeMenu()
    {
        ID = "QAMenu";

        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        NGUITools.SetActive(gameObject, false);
		
		// This copy is seeded once here, and the game manager keeps its old value until Apply is
		// pressed.
		MinDeathValChanger = GameManager.Instance.MinNumberOfDeathsForReview;
    }
  
    public override void ShowMenu()
    {
        // The menu is moved to the world origin each time it is shown.
        gameObject.transform.position = Vector3.zero;
        gameObject.SetActiveRecursively(true);
    }
    public override void HideMenu()
    {

        gameObject.SetActiveRecursively(false);
    }

    public override void DrawDebugGUI()
    {
        if (currentState == QAStatesMenu.MainPage)
        {
			// The shared skin's box alignment is set here because DrawConsole changes it to
			// MiddleLeft, and that setting persists between frames.
			GUI.skin.box.alignment = TextAnchor.UpperCenter;
            // Rects are fractions of the screen so the layout scales; on a 1000-pixel-wide screen
            // this box starts at x 80 and is 250 wide.
            GUI.Box(new Rect(Screen.width * 0.08f, Screen.height * 0.22f, Screen.width * 0.25f, Screen.height * 0.16f), "Review Popup");
			
			int parsedDeaths;
			// Input that fails to parse, such as "12a" or an empty field, leaves the value
			// unchanged. Since the field is redrawn from it every frame, the text snaps back to
			// the last valid number.
			if (int.TryParse(GUI.TextField(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.2f, Screen.height * 0.03f), MinDeathValChanger.ToString()), out parsedDeaths))
				MinDeathValChanger = parsedDeaths;
			if(GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.2f, Screen.height * 0.07f), "Apply Review\nDeaths"))
			{
				GameManager.Instance.MinNumberOfDeathsForReview = MinDeathValChanger;
			}
			
			GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * 0.36f, Screen.width * 0.2f, Screen.height * 0.07f), "DeathCount:"+DataManager.Instance.DeathCounter);
			
			
			GUI.Box(new Rect(Screen.width * 0.08f, Screen.height * 0.39f, Screen.width * 0.25f, Screen.height * 0.11f), "Anayltics");
            if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.42f, Screen.width * 0.2f, Screen.height * 0.07f), "Console"))
            {
				currentState = QAStatesMenu.AnaylaticsConsole;
			}
        }
        else if (currentState == QAStatesMenu.AnaylaticsConsole)
        {
            DrawConsole(GameManager.Instance.AnalyticsConsole);

			if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.17f, Screen.width * 0.2f, Screen.height * 0.07f), "Clear"))
			{
				GameManager.Instance.AnalyticsConsole = string.Empty;
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.17f, Screen.width * 0.2f, Screen.height * 0.07f), "QA Main Page"))
			{
				currentState = QAStatesMenu.MainPage;
			}
        }

    }

    void DrawConsole(string textToshow)
    {
        GUI.Box(new Rect(0, Screen.height * 0.25f,Screen.width, Screen.height * 0.75f), string.Empty);
        GUILayout.BeginArea(new Rect(0, Screen.height * 0.25f, Screen.width, Screen.height * 0.75f));
        // Storing the result in the field keeps the scroll offset from one frame to the next.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width), GUILayout.Height(Screen.height * 0.75f));
		GUI.skin.box.alignment = TextAnchor.MiddleLeft;
        GUILayout.Box(textToshow);
        GUILayout.EndScrollView();

        GUILayout.EndArea();
    }
    void BackBtnClicked()
    {

        MenuManager.Instance.ShowPreviousMenu();
    }
}
