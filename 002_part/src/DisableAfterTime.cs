/*
 * Each time the object is enabled, waits disableAfter seconds and then deactivates it and its
 * children.
 */
using UnityEngine;
using System.Collections;

public class DisableAfterTime : MonoBehaviour {

	public float disableAfter;
	
	void OnEnable(){
		StartCoroutine("DisableGameObject");
	}
	
	IEnumerator DisableGameObject(){
		yield return new WaitForSeconds(disableAfter);
		gameObject.SetActiveRecursively(false);
	}
}
