using UnityEngine;

/// <summary>
/// A script the HUD looks up on its achievement message (HUDMenuScript.test); no member of it is used.
/// </summary>
public class TranslatePositionScript : MonoBehaviour {
}
