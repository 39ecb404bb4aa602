using UnityEngine;

/// <summary>
/// Base of the items placed on the track (coins, obstacles, power-ups). Every trigger contact is
/// passed to TriggerEntered; a contact with the player also hands the player's object to OnPickup.
/// </summary>
public class InteractiveItem : MonoBehaviour {

	/// <summary>
	/// Relative chance of this item being picked by a Spawner.
	/// </summary>
	public int SpawningWeight;

	/// <summary>
	/// Height above the track at which the item is placed.
	/// </summary>
	public float itemHeight;

	protected virtual void Start () {
	}

	protected virtual void Update () {
	}

	protected virtual void OnPickup(GameObject player) {
	}

	protected virtual void TriggerEntered(Collider other) {
	}

	void OnTriggerEnter(Collider other) {
		TriggerEntered(other);
		if (other.tag == "Player")
		{
			OnPickup(other.gameObject);
		}
	}
}
