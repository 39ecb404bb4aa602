using UnityEngine;

public class Rotate : MonoBehaviour {

	public int rotSpeed;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the local Z axis at rotSpeed degrees per second. For example, 90 gives a
		// quarter turn each second.
		transform.Rotate(new Vector3(0,0,1), rotSpeed * Time.deltaTime);
	}
}
