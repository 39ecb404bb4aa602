using UnityEngine;

/// <summary>
/// Draws the particles under p toward this object while p is active (the magnet effect turns it
/// on and off).
/// </summary>
public class ParticleAtrractor : MonoBehaviour {

	public Transform p;
	public float speed = 5f;

	void Update () {
		if (p != null && p.gameObject.active) {
			foreach (Transform particle in p) {
				particle.position = Vector3.MoveTowards(particle.position, transform.position, speed * Time.deltaTime);
			}
		}
	}
}
