using UnityEngine;

/// <summary>
/// The pages of the QA menu.
/// </summary>
public enum QAStatesMenu
{
	MainPage,
	AnaylaticsConsole
}
