using UnityEngine;

/// <summary>
/// The start segment's trigger: keeps whether the player is inside, and when an object with
/// triggerTag leaves, sends exitEvent (with that tag) to the target, by default the cut-scene
/// camera.
/// </summary>
public class OnTriggerSendEventToObjectScript : MonoBehaviour {

	public GameObject target;
	public string triggerTag = "Player";
	public string exitEvent = "PagodaSegmentExit";
	public bool havePlayerInPagoda = false;

	void Start () {
		if (target == null && CutSceneCameraScript.instance != null)
			target = CutSceneCameraScript.instance.gameObject;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == triggerTag)
			havePlayerInPagoda = true;
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == triggerTag) {
			havePlayerInPagoda = false;
			target.SendMessage(exitEvent, other.tag, SendMessageOptions.DontRequireReceiver);
		}
	}
}
