/*
 * Keeps this object across scene loads by marking it in Awake.
 */
using UnityEngine;

public class DontDestoryScript : MonoBehaviour {
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
}
