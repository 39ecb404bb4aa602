/*
 * Keeps this object at the offset from a target that it had at Start, copying the target's
 * position every frame on the enabled axes and, optionally, its forward direction.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	private void Start()
	{
		thisTransform = transform;
		// targetTransform must be assigned before Start, since the offset is taken here.
		InitialDisplacement = thisTransform.position - targetTransform.position;
		position = thisTransform.position;
	}
	
	private void Update()
	{
		position = targetTransform.position + InitialDisplacement;
		if (!FollowX)
        {
            // A disabled axis keeps the object's current value, so the object stays put along it.
            position.x = thisTransform.position.x;
        }
        if (!FollowY)
        {
            position.y = thisTransform.position.y;
        }
        if (!FollowZ)
        {
            position.z = thisTransform.position.z;
        }
        thisTransform.position = position;
        if (faceForward)
        {
            thisTransform.forward = targetTransform.forward;
        }
	}
	
	public Transform targetTransform;
	
	public bool faceForward;
	
	public bool FollowX = true;
	
	public bool FollowY = true;
	
	public bool FollowZ = true;
	
	private Vector3 InitialDisplacement;
	
	private Transform thisTransform;
	
	private Vector3 position;
}
