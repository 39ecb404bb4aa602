using UnityEngine;

public class FlurryEventsHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Lambda handlers are added on every Start and cannot be removed. The last ad event
		// decides the cached flag.
		FlurryManager.spaceDidReceiveAdEvent += (string obj) => {
			PluginsManager.FlurryAdIsCached = true;
		};
		FlurryManager.spaceDidFailToReceiveAdEvent += (string obj) => {
			PluginsManager.FlurryAdIsCached = false;
		};
	}
	
	// Update is called once per frame
	void Update () {
	}
}
