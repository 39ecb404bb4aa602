/*
 * Ends the player's wall run at runEndPoint when a Player-tagged collider enters while the player
 * is in the RunningOnWall state. Leaving the trigger does nothing.
 */
using UnityEngine;

public class EndRunOnWallTrigger : MonoBehaviour 
{
    public Transform runEndPoint;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && GameManager.Instance.Player.currentState.Name == "RunningOnWall")
        {
            GameManager.Instance.Player.EndRunOnWall(runEndPoint.position);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }
}
