using UnityEngine;

/// <summary>
/// Moves the object by speed (units per second, in its own axes) every frame.
/// </summary>
public class TranslatePositionScript : MonoBehaviour {

	public Vector3 speed;

	void Update () {
		transform.Translate(speed * Time.deltaTime);
	}
}
