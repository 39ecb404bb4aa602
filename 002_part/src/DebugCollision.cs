/*
 * Draws debug IMGUI buttons that create obstacle prefabs at the origin, at 10 units and at 25
 * units along negative z, or a power-up one unit up. Each object becomes a child of this object.
 * After each obstacle, ApplyPositionUpdate is broadcast to this object and its children, and any
 * without that method ignore it.
 */
using UnityEngine;

public class DebugCollision : MonoBehaviour {
	public GameObject PowerUprefab;
	public GameObject ObstaclePrefab;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		if(GUILayout.Button("Create Obstacle")){
			GameObject momoko = Instantiate(ObstaclePrefab, Vector3.zero + Vector3.zero, Quaternion.identity) as GameObject;
			momoko.transform.parent = this.transform;
			BroadcastMessage("ApplyPositionUpdate", SendMessageOptions.DontRequireReceiver);
		}
		if(GUILayout.Button("Create Obstacle 2")){
			GameObject momoko = Instantiate(ObstaclePrefab,  -Vector3.forward * 10, Quaternion.identity) as GameObject;
			momoko.transform.parent = this.transform;
			BroadcastMessage("ApplyPositionUpdate", SendMessageOptions.DontRequireReceiver);
		}
		// This button shares its label with the one above; it places the obstacle 25 units back.
		if(GUILayout.Button("Create Obstacle 2")){
			GameObject momoko = Instantiate(ObstaclePrefab,  -Vector3.forward * 25, Quaternion.identity) as GameObject;
			momoko.transform.parent = this.transform;
			BroadcastMessage("ApplyPositionUpdate", SendMessageOptions.DontRequireReceiver);
		}
		if(GUILayout.Button("Create Powerup")){
			GameObject boba = Instantiate(PowerUprefab,Vector3.up,Quaternion.identity) as GameObject;
			boba.transform.parent = this.transform;
		}
	}
}
