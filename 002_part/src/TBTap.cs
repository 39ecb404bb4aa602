/*
 * Raises a tap only when the reported count equals tapCount, recording finger data, firing OnTap
 * and sending message.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
	public int tapCount = 1;
	
	public Message message = new Message("OnTap");
	
	public event EventHandler<TBTap> OnTap;
	
	public bool RaiseTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		// A mismatch, such as a double tap on a component set to 1, returns false with nothing
		// changed.
		if(tapCount != this.tapCount)
			return false;
		
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;
		
		if(OnTap != null)
			OnTap(this);
			
		Send(message);
		
		return true;
	}
}
