/*
 * While a Player-tagged collider is inside this trigger, the player controller accepts wall-run
 * input for wallSide, using the positions of the start and end points. Leaving the trigger
 * disables that input again.
 */
using UnityEngine;

public class RunOnWallTrigger : MonoBehaviour
{
    public enum WallSide
    {
        LeftSide,
        RightSide
    }

    public Transform runOnWallStartPoint;
    public Transform runOnWallEndPoint;
    public WallSide wallSide;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.Instance.PlayerController.EnableRunOnWallInput(wallSide, runOnWallStartPoint.position, runOnWallEndPoint.position);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.Instance.PlayerController.DisableRunOnWallInput();
        }
    }
}
