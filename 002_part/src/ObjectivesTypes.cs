using UnityEngine;

/// <summary>
/// An objective, given by its index in AchievementManager.Achievements; values are made by
/// casting that index, so no names are declared.
/// </summary>
public enum ObjectivesTypes
{
}
