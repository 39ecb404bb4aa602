/*
 * Makes one inactive copy of the Particles prefab in Awake, as a child at the local origin with
 * the prefab's local rotation. ActiveParticles, which BreakableObstacle sends, re-centres that
 * copy and shows it.
 */
using UnityEngine;

public class BreakableParticles :  MonoBehaviour {

	public GameObject Particles;
	GameObject thisParticle;
	void Awake () 
	{
		thisParticle = Instantiate (Particles, Vector3.zero, Quaternion.identity) as GameObject;
		thisParticle.transform.parent = this.gameObject.transform;
		thisParticle.transform.localEulerAngles = Particles.transform.localEulerAngles;
		thisParticle.transform.localPosition = Vector3.zero;
		thisParticle.SetActiveRecursively(false);
	}

	public void ActiveParticles()
	{
			thisParticle.transform.localPosition = Vector3.zero;	
			thisParticle.SetActiveRecursively(true);
	}
}
