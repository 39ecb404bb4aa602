using UnityEngine;

public delegate void StateDelegate();
public delegate bool StateEndedDelegate(State newState);

/// <summary>
/// A named state of a StateImplementor, with the handlers run when it begins, every frame
/// while it is current, and when it is asked to end (a false answer keeps it current).
/// </summary>
public class State
{
	public string Name;
	public StateDelegate OnStateBegin;
	public StateDelegate Update;
	public StateEndedDelegate OnStateEnded;

	public State(string name)
	{
		Name = name;
	}
}
