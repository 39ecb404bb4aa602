using UnityEngine;

/// <summary>
/// The steps of the cut-scene camera in the order CutSceneCameraScript steps through them
/// (it advances by value + 1).
/// </summary>
public enum CutSceneState
{
	Disable,
	MovingForMenu,
	ShowingMenu,
	RunStartAnimation,
	RunStartMaxPosition,
	MovingForPlayer,
	CutSceneFinished
}
