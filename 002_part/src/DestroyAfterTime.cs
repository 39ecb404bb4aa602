using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
	
	public float lifeTime;
	float timeSpawned;
	
	// Use this for initialization
	void Awake () {
		timeSpawned = Time.time;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// lifeTime is counted from Awake. A lifeTime of 0 destroys the object on the first Update
		// after time advances.
		if(Time.time > timeSpawned + lifeTime)
		{
			Destroy(gameObject);
		}
	}
}
