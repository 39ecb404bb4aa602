using UnityEngine;

/// <summary>
/// The moments at which HUDMenuScript.ShowDust raises dust.
/// </summary>
public enum DustCategories
{
	OnSlide,
	OnJump,
	OnTrip,
	OnDeath
}
