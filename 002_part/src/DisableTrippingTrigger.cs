/*
 * Blocks the player's tripping input while the player's collider is inside this trigger, and
 * restores it on exit.
 */
using UnityEngine;

public class DisableTrippingTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameManager.Instance.PlayerController.DisableTrippingInput();
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameManager.Instance.PlayerController.EnableTrippingInput();
		}
	}
}
