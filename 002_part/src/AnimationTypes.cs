using UnityEngine;

/// <summary>
/// Animation clips that AnimationTestScript can play; each name is the clip's name.
/// </summary>
public enum AnimationTypes
{
	run
}
