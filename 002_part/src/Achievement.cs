/*
 * Tracks one achievement's progress toward a target, loading the saved value from PlayerPrefs on
 * first read. Reaching the target marks it earned, raises the manager's unlocked count and has the
 * manager save.
 */
using System;
using UnityEngine;

[Serializable]
public class Achievement
{
    public string Name;
    public string Description;
    public float TargetProgress;
    public bool Earned;
    /// <summary>
    /// Negative means not loaded yet; the getter swaps in the saved value, or 0 if none is stored.
    /// </summary>
    public float currentProgress = -1.0f;

    public float CurrentProgress
    {

        get
        {
            if (currentProgress < 0.0f)
            {
                currentProgress = PlayerPrefs.GetFloat(string.Empty + Name + "_CurrentProgress", 0f);
            }
            return currentProgress;
        }
    }


    public bool AddProgress(float progress)
    {
                   
        if (Earned)
        {
            return false;
        }

        // Reading the property first loads saved progress, e.g. saved 7 plus 3 reaches a target of
        // 10 and returns true.
        currentProgress = CurrentProgress + progress;

        if (currentProgress >= TargetProgress)
        {
            Earned = true;            
            AchievementManager.Instance.numberOfAchievementsUnlocked++;            
            AchievementManager.Instance.SaveAchievementsToPlayerPrefs();
            return true;
        }

        PlayerPrefs.SetFloat(string.Empty + Name + "_CurrentProgress", currentProgress);
        return false;
    }


    public bool SetProgress(float progress)
    {
            
        if (Earned)
        {
            return false;
        }
        
        currentProgress = progress;

        if (progress >= TargetProgress)
        {
            Earned = true;            
            return true;
        }
        return false;
    }

    internal void UpdateGUI()
    {
    }
}
