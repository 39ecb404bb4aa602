/*
 * Moves this object to where a finger touches, keeping the object's current depth from the main
 * camera.
 */
using UnityEngine;

public class MoveToFinger : MonoBehaviour
{
	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		transform.position = GetWorldPos( fingerPos );
	}
	
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		// The depth distance makes the unprojected point land in the object's current plane.
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - cam.transform.position.z ) ) );
	}
}
