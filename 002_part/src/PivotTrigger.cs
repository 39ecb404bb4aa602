using UnityEngine;


/// <summary>
/// Corner zone that opens the player's turn window, auto-turns in auto-run mode, and turns
/// networked players and bots as they pass.
/// </summary>
public class PivotTrigger : MonoBehaviour
{

    Segment segment = null;
    /// <summary>
    /// Keeps ActiveTurnTrigger to a single call for this trigger.
    /// </summary>
    private bool turnTriggersActivated = false;

    /// <summary>
    /// Set on the first player contact so the setup in Enter and Stay runs only once.
    /// </summary>
    private bool inTrigger;
    private bool autoRunTaken;

    public bool turnWithoutTripping = false;

    public Segment ParentSegment
    {
        get
        {
            // Cached on first use; expects the parent object to carry a Segment.
            if (segment == null)
            {
                segment = transform.parent.gameObject.GetComponent<Segment>();
            }
            return segment;
        }
    }
    void Start()
    {
    }

    /// <summary>
    /// Called when any collider enters the trigger.
    /// </summary>
    /// <param name="other">The other collider in this collision.</param>
    void OnTriggerEnter(Collider other)
    {
        // Check to see if the player entered the trigger. If so, then this is their
        // turning point.
        if (other.tag == "Player" && !inTrigger)
        {
            inTrigger = true;

            // Let the player input turning commands.
            other.SendMessage("AllowTurnInput", true);

            // If the run is in autorun mode, trigger a turn command.
            if (GameManager.Instance.RunInAutoMode)
            {
                transform.parent.SendMessage("AutoTurn");
                autoRunTaken = true;
            }
            transform.parent.SendMessage("InPivotTrigger");
            GameManager.Instance.PlayerController.DisableTrippingInput();
        }

        if (other.tag == "NetworkPlayer")
        {
            other.SendMessage("AutoTurn", (transform.parent.GetComponent<Segment>().turnDirection));
        }
        if (other.tag == "Bot")
        {
            other.SendMessage("AutoTurn", transform.parent.GetComponent<Segment>().turnDirection);
        }
    }

    /// <summary>
    /// Called every fixed framerate frame, if the MonoBehaviour is enabled.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        // Repeats the entry setup for a player whose contact was not yet handled; inTrigger stops
        // it running twice.
        if (other.tag == "Player" && !inTrigger)
        {
            inTrigger = true;
            other.SendMessage("AllowTurnInput", true);

            if (GameManager.Instance.RunInAutoMode)
            {
                GameManager.Instance.SendMessageToPlayer("AutoTurn", ParentSegment.turnDirection);
                autoRunTaken = true;
            }
            transform.parent.SendMessage("InPivotTrigger");
            GameManager.Instance.PlayerController.DisableTrippingInput();
        }
        else if (other.tag == "Player" && inTrigger &&
            GameManager.Instance.RunInAutoMode && !autoRunTaken && GameManager.Instance.RunInAutoMode)
        {
            // Covers auto mode coming on while the player is already inside; autoRunTaken limits
            // this to one turn.
            GameManager.Instance.SendMessageToPlayer("AutoTurn", ParentSegment.turnDirection);
            autoRunTaken = true;
        }

        // Waits until the segment reports the pivot, has at least two turn triggers, and the
        // player has chosen a direction.
        if (ParentSegment.isInPivotTrigger 
            && !turnTriggersActivated && ParentSegment.turnTriggers != null
            && ParentSegment.turnTriggers.Length >= 2
            && GameManager.Instance.PlayerController.TurningDirection != Segment.TurnDirections.None)
        {
            ParentSegment.ActiveTurnTrigger();
            turnTriggersActivated = true;
        }
    }

        void OnTriggerExit(Collider other)
        {
            if (other.tag == "Player")
            {
                other.SendMessage("DisableTurnInput");
                // Pairs with the DisableTrippingInput call made on entry.
                GameManager.Instance.PlayerController.EnableTrippingInput();
            }
        }
}
