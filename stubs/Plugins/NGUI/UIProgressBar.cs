// Stand-ins for NGUI's UIProgressBar, UISlider and EventDelegate (the NGUI UI library is not available
// here). A bar holds a value; when the value changes (and once in Start, as NGUI notifies the initial
// value) it sets UIProgressBar.current to itself and runs each `onChange` delegate (no argument).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target != null) target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (enabled && gameObject.activeInHierarchy) Notify();
		}
	}

	void Start()
	{
		Notify();
	}

	void Notify()
	{
		UIProgressBar previous = current;
		current = this;
		foreach (EventDelegate d in onChange) d.Execute();
		current = previous;
	}
}

public class UISlider : UIProgressBar
{
	/// <summary>NGUI's older name for value.</summary>
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
