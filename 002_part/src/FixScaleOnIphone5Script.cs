/*
 * Exposes two public Vector3 scale fields that can be edited in the inspector.
 */
using UnityEngine;

public class FixScaleOnIphone5Script : MonoBehaviour {

	
	public Vector3 ScaleOnNormal;
	public Vector3 ScaleOnIphone5;
	
	void Awake () {
	}
}
