/*
 * Shows a hint arrow that moves down in a loop, but only during the tutorial state or while the
 * stored broken-vase count is below 5. Otherwise it deactivates itself and its children in Start.
 */
using UnityEngine;

public class BreakableObstacleArrow : MonoBehaviour {
	
	public float deltaY = 0.9f;
	private Vector3 startPos;
	float animSpeed = 0.7f;
	
	void Awake()
	{
		// Captured in Awake, before Update starts moving the arrow, so every loop restarts from
		// the original spot.
		startPos = transform.localPosition;
	}
	
	// Use this for initialization
	void Start () {


		int vaseCount = 0;
		
		if(PlayerPrefs.HasKey("BrokenVaseCount"))
			vaseCount = PlayerPrefs.GetInt("BrokenVaseCount");
		else
			vaseCount = 0;
		
		if( 
			((GameManager.Instance.currentState != null) && (GameManager.Instance.currentState.Name == "playingTutorial")) ||
			(vaseCount < 5)
		)
		{
			gameObject.SetActiveRecursively(true);
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// With deltaY 0.9 and animSpeed 0.7, each drop takes about 1.29 s before the arrow snaps
		// back.
		if( transform.localPosition.y < startPos.y - deltaY )
		{
			transform.localPosition = startPos;
		}
		else
		{
			transform.localPosition = transform.localPosition + Vector3.down * animSpeed * Time.deltaTime;
		}
	}
}
