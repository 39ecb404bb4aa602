using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of track. A turning piece has a Pivot (the corner centre) and a PivotTrigger; while the
/// player is in the pivot zone and has chosen an allowed direction, the piece activates the turn
/// trigger for that direction, picks the matching exit and turns the player at the pivot.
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
	private bool turnTaken = false;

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
		if (isInPivotTrigger && !turnTriggerActivated)
		{
			ActiveTurnTrigger();
		}

		// Once a direction is taken, the player turns on reaching the pivot: it is put on the
		// pivot, faces the new way and keeps its lane on the new path.
		if (turnTriggerActivated && !turnTaken)
		{
			PlayerController player = GameManager.Instance.PlayerController;
			if (Vector3.Dot(player.transform.position - Pivot.position, player.transform.forward) >= 0f)
			{
				turnTaken = true;
				GameManager.Instance.SendMessageToPlayer("UpdateSegmentInfo", Pivot.position);
				player.ActivateTurn1(Pivot.position);
				player.Turn(player.deviceTilt.x);
			}
		}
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
	/// and chooses the exit on that side; the player then turns at the pivot (see Update).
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
	}

	/// <summary>
	/// Sent by the PivotTrigger in auto-run mode: the player turns the way this piece turns.
	/// </summary>
	public void AutoTurn()
	{
		GameManager.Instance.SendMessageToPlayer("AutoTurn", turnDirection);
	}
}
