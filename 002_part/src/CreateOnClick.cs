/*
 * Spawns one prefabToInitialize instance at (0, 5, 0) each time the left mouse button is pressed
 * and later released.
 */
using UnityEngine;

public class CreateOnClick : MonoBehaviour {
	
	public GameObject prefabToInitialize;
	public Camera mainCamera;
	
	public bool wasClicked;
	
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		if( Input.GetKeyDown(KeyCode.Mouse0) )
		{
		    wasClicked = true;
		}
		else if( Input.GetKeyUp(KeyCode.Mouse0) )
		{
		    // A release spawns only after a press was seen, and the flag is cleared on every
		    // release.
		    if( wasClicked )
		    {
		        GameObject prefabInstance = Instantiate(prefabToInitialize, Vector3.zero, Quaternion.identity) as GameObject;
				prefabInstance.transform.position  = new Vector3(0, 5, 0 );
		    }
		    wasClicked = false;
		}
	}
}
