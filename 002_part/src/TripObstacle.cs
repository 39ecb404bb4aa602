/*
 * Makes the player trip instead of dying. The first contact outside auto mode, boost and
 * invisibility sends Trip to the player object, and it never fires again. Obstacle's kill logic is
 * not called from here.
 */
using UnityEngine;

public class TripObstacle : Obstacle {
	
	// Use this for initialization
	void Start () {
		
	}


	private bool isPicked = false;
	protected override void OnPickup (GameObject player)
	{
		if(!isPicked)
		{
			if(!GameManager.Instance.RunInAutoMode && !PowerUpsManager.Instance.IsBoostActivated && !PowerUpsManager.Instance.IsInvisibilityActivated)
			{
				GameManager.Instance.PlayerGO.SendMessage("Trip", SendMessageOptions.DontRequireReceiver);
				isPicked = true;
			}
		}
	}
}
