/*
 * Redirects coins (layer 14) that reach the left end of a bridge. A coin whose default path is
 * Left keeps its lane. Every other coin is reparented to the next point of the left-to-right or
 * left-to-center curve, with its own position updates turned off, so it rides that point at its
 * item height. Both curves share one counter that counts down and wraps.
 */
using UnityEngine;

public class LeftBridgeEndCoinCurve : MonoBehaviour {

	//-Coin only to be sent here when going from left to right
	
	public Transform[] leftToCenter;
	public Transform[] leftToRight;
	
	Transform[] curvePoints;
	
	int currentPointIndex;
	
	// Use this for initialization
	void Start () {
		
		// The counter starts at the last center point only when leftToCenter has more than one
		// entry; otherwise it stays 0.
		if(leftToCenter != null && leftToCenter.Length > 1)
		{
			currentPointIndex = leftToCenter.Length - 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 14)
		{
			Coin coinLogic = other.GetComponent<Coin>();
			
			AvailablePath.AvailablePathEnum path = coinLogic.defaultPath;
			if(path == AvailablePath.AvailablePathEnum.Left)
			{
				other.GetComponent<Coin>().KeepLeftLane();
				return;
			}
			else if(path == AvailablePath.AvailablePathEnum.Right)
			{
				curvePoints = leftToRight;
			}
			else
			{
				curvePoints = leftToCenter;
			}
			
			Transform newPosition = GetPosition();
			
			// Reparenting makes the coin follow the curve point, and disabling position updates
			// keeps Coin from moving it back.
			other.gameObject.transform.parent = newPosition;
			coinLogic.disablePositionUpdates = true;
			other.gameObject.transform.localPosition = new Vector3(0,coinLogic.itemHeight,0);
		}
	}
	
	Transform GetPosition()
	{
		if(curvePoints == null)
		{
			Debug.LogError("Curve Points not selected before we use them");	
		}
		
		// Steps back before reading, unlike CoinCurveTrigger. With 4 points and a start of 3,
		// coins get 2, 1, 0, 3.
		currentPointIndex--;
		if(currentPointIndex < 0) currentPointIndex = curvePoints.Length - 1;
		
		
		return curvePoints[currentPointIndex];
	}
}
