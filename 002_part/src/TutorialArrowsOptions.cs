using UnityEngine;

/// <summary>
/// The tutorial arrows; the value indexes HUDMenuScript.tutorialArrowsTweener, which must follow
/// this order.
/// </summary>
public enum TutorialArrowsOptions
{
	LeftArrow,
	RightArrow,
	BackArrow,
	FrontArrow,
	BonusMeterArrow
}
