using UnityEngine;

/// <summary>
/// Tweens the local position from "from" to "to"; each time the tween starts over, the end
/// point is moved by a random offset within +/- range.
/// </summary>
public class TweenPositionWithRange : UITweener {

	public Vector3 from;
	public Vector3 to;
	public Vector3 range;

	Vector3 offset;

	protected override void OnUpdate(float factor, bool isFinished) {
		if (factor <= 0f)
			offset = new Vector3(Random.Range(-range.x, range.x), Random.Range(-range.y, range.y), Random.Range(-range.z, range.z));
		transform.localPosition = Vector3.Lerp(from, to + offset, factor);
	}
}
