using UnityEngine;

/// <summary>
/// The popup buttons: Yes and No, or a single Ok.
/// </summary>
public enum PopUpType
{
	YesNo,
	Ok
}
