/*
 * When an object on layer 14 enters the trigger, snaps it onto the next of a set of curve points.
 * The points are walked from last to first and wrap around. On the curve's dominant horizontal
 * axis, and in height, the object takes the point's value, and it keeps its own value on the other
 * axis. Objects whose parent is the previous segment's game object are ignored. Start raises every
 * point by 0.6 and needs at least two points.
 */
using UnityEngine;

public class CoinCurveTrigger : MonoBehaviour {

	public Transform[] curvePoints;
	
	int currentPointIndex;
	Vector3 fwdVec;
	
	public bool enableRandom;
	
	Transform parent;
	
	// Use this for initialization
	void Start () {
		currentPointIndex = curvePoints.Length - 1;
				
		// Requires the parent object to have a Segment component; the parent segment node may be
		// null.
		if(transform.parent.GetComponent<Segment>().SegmentNode.Parent != null)
		{
			parent = transform.parent.GetComponent<Segment>().SegmentNode.Parent.GetData().gameObject.transform;
		}
		
		
		foreach(Transform curvePoint in curvePoints)
		{
			curvePoint.position = curvePoint.position + Vector3.up * 0.6f;
		}
		
		// The direction from the first point to the second decides which axis counts as along the
		// curve.
		fwdVec = curvePoints[1].position - curvePoints[0].position;
		fwdVec.Normalize();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 14)
		{
			if(parent != null && other.gameObject.transform.parent == parent )
			{
				return;
			}
			
			Vector3 position = GetPosition();
			// For example, with fwdVec (0.98, 0, 0.2), x dominates, so x and y come from the point
			// and z stays the object's own.
			if(Mathf.Abs(fwdVec.x) > Mathf.Abs(fwdVec.z))
			{
				other.gameObject.transform.position = new Vector3(position.x, position.y, other.gameObject.transform.position.z);
			}
			else
			{
				other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, position.y, position.z);
			}
		}
	}
		
	Vector3 GetPosition()
	{
		// Returns the current point before stepping back. With 3 points the order is 2, 1, 0, 2,
		// and so on.
		Vector3 nextPos = curvePoints[currentPointIndex].position;
		currentPointIndex--;
		if(currentPointIndex < 0) currentPointIndex = curvePoints.Length - 1;
		return nextPos;
	}
}
