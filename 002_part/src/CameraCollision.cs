/*
 * Each frame, pulls the camera closer to the player when geometry lies between the player and the
 * camera's furthest position, then eases the camera's local position toward the new distance.
 */
using UnityEngine;

public class CameraCollision : MonoBehaviour {
	
	public Transform player;
	public float minDistance = 1.0f;
	public float maxDistance = 4.0f;
	public float smooth = 10.0f;
	float distance;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Update is called once per frame
	void Update () {

		Debug.Log("Camera.Fwd: " + transform.forward);
		
		// Treats the camera's forward direction times maxDistance as an offset in the player's
		// local space, giving the far end of the line cast.
		Vector3 viewVector = player.TransformPoint(transform.forward * maxDistance);
		
		RaycastHit hit;
		if (Physics.Linecast(player.position, viewVector, out hit)) 
		{
			// For example, a hit at 0.5 is clamped up to minDistance 1.
			distance = Mathf.Clamp(hit.distance, minDistance, maxDistance);
		}
		else
		{
			distance = maxDistance;
		}
		
		// Moves a fraction Time.deltaTime * smooth of the remaining way each frame, so a larger
		// smooth catches up faster.
		transform.localPosition = Vector3.Lerp(transform.localPosition,  transform.forward * distance , Time.deltaTime * smooth);
	}
}
