using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of track. A turning piece has a Pivot (the corner centre) and a PivotTrigger; while the
/// player is in the pivot zone and has chosen an allowed direction, the piece activates the turn
/// trigger for that direction, which picks the matching exit and sets the player's turn at the pivot.
/// </summary>
public class Segment : MonoBehaviour
{
	public enum TurnDirections
	{
		None,
		Left,
		Right,
		LeftOrRight
	}

	public enum SegmentTypes
	{
		Straight,
		RightTurn,
		LeftTurn,
		TeeTurn
	}

	public Transform Pivot;
	/// <summary>
	/// The points where the next segments attach: one per exit, left exit first at a tee.
	/// </summary>
	public List<Transform> NextSegmentPoints = new List<Transform>();
	public TurnDirections turnDirection = TurnDirections.None;
	/// <summary>
	/// The turn trigger objects: index 0 for a left turn, 1 for a right turn.
	/// </summary>
	public GameObject[] turnTriggers;
	public SegmentTypes segmentType = SegmentTypes.Straight;
	public bool isInPivotTrigger = false;
	public int SpawningWeight;
	public SegmentNode SegmentNode;

	private bool turnTriggerActivated = false;

	protected virtual void Start()
	{
		// The turn triggers stay off until the player chooses a direction.
		if (turnTriggers != null)
		{
			foreach (GameObject turnTrigger in turnTriggers)
			{
				if (turnTrigger != null)
					turnTrigger.SetActiveRecursively(false);
			}
		}
	}

	protected virtual void Update()
	{
	}

	/// <summary>
	/// Sent by the PivotTrigger when the player enters the corner zone.
	/// </summary>
	protected virtual void InPivotTrigger()
	{
		isInPivotTrigger = true;
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
	}

	/// <summary>
	/// Activates the turn trigger of the direction the player chose, if this piece allows it,
	/// and chooses the exit on that side; the player turns once past the pivot (PlayerController.FixedUpdate).
	/// </summary>
	public void ActiveTurnTrigger()
	{
		if (turnTriggerActivated || Pivot == null)
			return;

		TurnDirections direction = GameManager.Instance.PlayerController.TurningDirection;
		if (direction == TurnDirections.None || (direction != turnDirection && turnDirection != TurnDirections.LeftOrRight))
			return;

		turnTriggerActivated = true;
		int index = (direction == TurnDirections.Right) ? 1 : 0;

		if (turnTriggers != null && turnTriggers.Length > index && turnTriggers[index] != null)
		{
			turnTriggers[index].SetActiveRecursively(true);
		}

		if (NextSegmentPoints.Count > 1)
		{
			SegmentsGenerator.Instance.ChoosePath(index);
		}
		GameManager.Instance.SendMessageToPlayer("UpdateSegmentInfo", Pivot.position);
		GameManager.Instance.PlayerController.ActivateTurn1(Pivot.position);
	}

	/// <summary>
	/// Sent by the PivotTrigger in auto-run mode: the player turns the way this piece turns.
	/// </summary>
	public void AutoTurn()
	{
		GameManager.Instance.SendMessageToPlayer("AutoTurn", turnDirection);
	}
}
