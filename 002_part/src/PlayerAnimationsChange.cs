/*
 * Gives an entering player a random jump animation and this obstacle's position, and tells it to
 * restore its default animation on leaving.
 */
using UnityEngine;

public class PlayerAnimationsChange : MonoBehaviour {
	
	public AnimationClip[] playerJumpAnimation;
	
	void OnTriggerEnter(Collider other){
		if (other.tag ==  "Player"  && playerJumpAnimation.Length > 0){
			// Integer Random.Range excludes the upper bound, so index is always valid.
			int index = Random.Range(0, playerJumpAnimation.Length);
			other.SendMessage("SetJumpAnimation", playerJumpAnimation[index], SendMessageOptions.DontRequireReceiver);
			other.SendMessage("SetObstacleWorldPos", transform.position);
			
		}
	}
	
	void OnTriggerExit(Collider other){
		if (other.tag ==  "Player"){
			other.SendMessage("ResetJumpAnimToDefault", SendMessageOptions.DontRequireReceiver);
		}
	}
	

}
