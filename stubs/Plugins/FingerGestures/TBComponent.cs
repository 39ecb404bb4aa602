// Stand-in for the FingerGestures Toolbox base component (the FingerGestures library is not available
// here): keeps the finger data of the last gesture and sends a named message, with the component as its
// argument, to a target object (its own object unless the message names another).
using UnityEngine;

public abstract class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	[System.Serializable]
	public class Message
	{
		public string methodName;
		public GameObject target;

		public Message(string methodName)
		{
			this.methodName = methodName;
		}
	}

	public int FingerIndex { get; protected set; }
	public Vector2 FingerPos { get; protected set; }

	protected bool Send(Message msg)
	{
		if (!enabled || msg == null || string.IsNullOrEmpty(msg.methodName)) return false;
		GameObject target = msg.target != null ? msg.target : gameObject;
		target.SendMessage(msg.methodName, this, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
