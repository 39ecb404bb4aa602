using UnityEngine;

/// <summary>
/// Keeps the object's scale equal to the source's scale.
/// </summary>
public class UpdateScaleScript : MonoBehaviour {

	public Transform source;

	void Update () {
		if (source != null)
			transform.localScale = source.localScale;
	}
}
