/*
 * A trigger zone that makes a player already doing a trick jump jump again.
 */
using UnityEngine;

public class PlayerActivateJump : MonoBehaviour {
	
		bool jumpTriggered;
	bool jumpActivated;

	void OnTriggerEnter(Collider other){
	
		if (other.tag ==  "Player"){
			Player player = other.GetComponent<Player>();
			if (player.IsDoingTrickJump()){
		
				// The message goes to the entering player's object, not to this component.
				other.SendMessage("Jump");
				Debug.Log("=======>>>>>>>>>>>Jumping again!");
			}
		}
	}
	void Jump(){
		jumpTriggered = true;
	}
	
}
