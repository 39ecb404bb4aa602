using UnityEngine;

/// <summary>
/// Runs one State at a time: the current state's Update every frame, and a change of state
/// only when the current state agrees to end.
/// </summary>
public class StateImplementor : MonoBehaviour
{
	public State currentState;
	public State prevState;

	public void UpdateState(State next)
	{
		// The current state may refuse to end; then nothing changes.
		if (currentState != null && currentState.OnStateEnded != null && !currentState.OnStateEnded(next))
			return;

		prevState = currentState;
		currentState = next;
		if (next != null && next.OnStateBegin != null)
			next.OnStateBegin();
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		if (currentState != null && currentState.Update != null)
			currentState.Update();
	}
}
