using UnityEngine;
using System.Collections;

/// <summary>
/// Loads what the game needs before the menu opens: the difficulty settings from xmlURL when an
/// address is set (otherwise the bundled settings stay). It then tells GameManager that loading is
/// done and starts loading the game scene behind the menu.
/// </summary>
public class LoadingManager : MonoBehaviour
{
    public static LoadingManager instance;

    public string xmlURL = string.Empty;

    private bool isLoadingDone = false;
    public bool IsLoadingDone
    {
        get { return isLoadingDone; }
    }

    void Awake()
    {
        instance = this;
        // The debug overlay saves the address of the last settings it applied, so those settings
        // are loaded again on the next start.
        xmlURL = PlayerPrefs.GetString("SettingsUrl", xmlURL);
    }

    public void StartLoading()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // One frame first, so every manager has run its Start before the menu opens.
        yield return null;

        if (!string.IsNullOrEmpty(xmlURL))
        {
            WWW www = new WWW(xmlURL);
            yield return www;
            if (www.error == null && www.text != string.Empty)
            {
                try
                {
                    DifficultyManager.Instance.LoadSettings(www.text, DifficultyManager.SettingsSourceType.WebServer);
                }
                catch (System.Exception e)
                {
                    Debug.Log("LoadingManager: settings from " + xmlURL + " not applied: " + e.Message);
                }
            }
            else
            {
                Debug.Log("LoadingManager: settings not loaded from " + xmlURL + ": " + www.error);
            }
        }

        isLoadingDone = true;
        GameManager.Instance.LoadingCompleted();

        if (LoadGameSceneWithProgressScript.Instance != null)
        {
            LoadGameSceneWithProgressScript.Instance.LoadGameScene();
        }
    }
}
