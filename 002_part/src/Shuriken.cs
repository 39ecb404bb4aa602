/*
 * A thrown projectile: Throw records where it starts and how far away the target is, then aims at
 * it. Each unpaused frame moves it forward until it has travelled past that distance.
 */
using UnityEngine;


public class Shuriken : MonoBehaviour
{

    private Vector3 startingPosition;
    private float distanceToCover;
    private Vector3 targetPosition;
    private Vector3 targetDirection;
    private bool canThrow;
    private float speed = 500;


    public Vector3 TargetPosition
    {
        get { return targetPosition; }
        set { targetPosition = value; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }


    // Use this for initialization
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {
        if (canThrow && !GameManager.Instance.IsPaused())
        {

					// Step size uses the player controller's speed plus 25 per second.
					transform.position = transform.position + transform.forward * (GameManager.Instance.PlayerController.Speed+25) * Time.deltaTime;

            // The extra 2 lets it pass the target: a target 10 away is reached at 10 and the
            // shuriken is destroyed past 12.
            if (Vector3.Distance(transform.position, startingPosition) > distanceToCover + 2)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void Throw(Vector3 target)
    {
        startingPosition = transform.position;
        distanceToCover = Vector3.Distance(target, startingPosition);
        targetPosition = target;
        transform.forward = (targetPosition - transform.position).normalized;
        canThrow = true;
    }





}
