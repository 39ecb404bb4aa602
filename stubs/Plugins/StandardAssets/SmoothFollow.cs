// Stand-in for Unity's Standard Assets SmoothFollow camera script (not shipped with the engine stand-in):
// keeps the camera `distance` behind and `height` above the target, easing toward the target's yaw and
// height by rotationDamping and heightDamping, and looks at the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	void LateUpdate()
	{
		if (target == null) return;

		float wantedYaw = target.eulerAngles.y;
		float yaw = transform.eulerAngles.y;
		yaw += Mathf.DeltaAngle(yaw, wantedYaw) * Mathf.Clamp01(rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);

		float rad = yaw * Mathf.Deg2Rad;
		Vector3 back = new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad)) * distance;
		Vector3 pos = target.position - back;
		pos.y = y;
		transform.position = pos;
		transform.LookAt(target.position);
	}
}
