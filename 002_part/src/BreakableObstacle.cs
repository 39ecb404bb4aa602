/*
 * Turns a trip obstacle into a breakable one. The first contact by the player (OnPickup) or by a
 * layer 13 object (TriggerEntered) runs BreakObstacle. BreakObstacle hides the idle mesh and
 * arrow, shows and plays the break animation with its sound, may spawn a reward, and sends
 * ActiveParticles to components on the same object, such as BreakableParticles. Both paths share
 * the isBroken flag, so the break runs once. Update resizes the box collider whenever the game's
 * auto mode changes.
 */
using System;
using UnityEngine;

public class BreakableObstacle : TripObstacle {
		
	public Animation meshAnimation;
    public GameObject idleMesh;
	
	private bool isBroken = false;
	public bool IsBroken 
    {
		get
        { 
		    return isBroken;
		}
		set 
        { 
		    isBroken = value;
		}
	}
    public GameObject rewardPrefab;
    public Transform rewardTransform;
    public BreakableObstacleArrow arrow;

    /// <summary>
    /// Holds the last auto-mode value Update saw, so the collider is resized only when the mode
    /// changes and not every frame.
    /// </summary>
    private bool updateTrigger = false;
	
	private void BreakObstacle(){
		if (!isBroken){
			isBroken = true;
			// DontRequireReceiver lets the obstacle break without error when no component on this
			// object handles ActiveParticles.
			SendMessage("ActiveParticles", SendMessageOptions.DontRequireReceiver);
            if(idleMesh != null)
            {
                idleMesh.SetActiveRecursively(false);            
            }

            if(arrow != null)
            {
                arrow.gameObject.SetActiveRecursively(false);            
            }

			if(meshAnimation != null)
			{
				meshAnimation.gameObject.SetActiveRecursively(true);
				meshAnimation.Play();
		        SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.BreakVase, false);

                // The int overload of Random.Range excludes its upper bound, so it returns 0 or 1
                // and a reward spawns on about half of the breaks.
                if (rewardPrefab != null && rewardTransform != null && UnityEngine.Random.Range(0, 2) == 1)
                {
                    GameObject go = Instantiate(rewardPrefab, rewardTransform.position, Quaternion.identity) as GameObject;
                    // The reward faces along the parent's forward and is parented to this
                    // obstacle.
                    go.transform.forward = this.transform.parent.forward;
                    go.transform.parent = this.transform;
                }
			}
		}
	}

    private void Tapped()
    {
        MenuManager.Instance.hudRef.IgnoreDoubleTouch();
    }
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		if(meshAnimation != null)
		{
			meshAnimation.gameObject.SetActiveRecursively(false);
		}

        if (idleMesh != null)
        {
            idleMesh.SetActiveRecursively(true);
        }

        // The arrow stays visible only while the tutorial is on.
        if (arrow != null && !DataManager.Instance.isTutorialOn)
        {
            arrow.gameObject.SetActiveRecursively(false);
        }
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();

        if (GameManager.Instance.RunInAutoMode != updateTrigger)
        {
            updateTrigger = GameManager.Instance.RunInAutoMode;

            if (GameManager.Instance.RunInAutoMode)
            {
                // In auto mode the collider grows to 10 by 2 by 2, which gives a far wider hit
                // area. Otherwise it goes back to a unit cube.
                gameObject.GetComponent<BoxCollider>().size = new Vector3(10, 2, 2);
            }
            else
            {
                gameObject.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
            }
        }
	
	}
		
	protected override void OnPickup(GameObject player) {

        // A hit from more than 4 units away is dropped unless the game state is "playingGame".
        if (Vector3.Distance(player.transform.position, transform.position) > 4 && GameManager.Instance.currentState.Name != "playingGame")
        {
            Debug.Log("Illegal Colission avoided!");
            return;
        }
		if(!IsBroken)
		{
			if(TripHandlerScript.Instance.TripCount == 0){
				GameManager.Instance.DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying++;
			}
			BreakObstacle();
			base.OnPickup(player);
			
			// HACK - ALERT
			if(GameManager.Instance.currentState.Name == "playingTutorial" && TripHandlerScript.Instance.TripCount == 0)
			{
				// Invoke finds KillPlayer by its name string one second later, so renaming that
				// method silently stops this kill. It is scheduled only in the tutorial, and only
				// when the trip count is still zero after the trip has been handled.
				Invoke("KillPlayer", 1);
			}
		}
		
	}

    protected override void TriggerEntered(Collider other)
    {
        base.TriggerEntered(other);
        if (other.gameObject.layer == 13 && !isBroken)
        {
            BreakObstacle();
            // The object that broke the obstacle is destroyed along with the break.
            Destroy(other.gameObject);

            if (GameManager.Instance.currentState.Name != "playingTutorial")
            {
                int brokenVaseCount = 0;

                // With no key saved, counting starts at zero. For example, a stored 4 becomes 5
                // and is saved at once. Breaks during the tutorial are not counted.
                if (PlayerPrefs.HasKey("BrokenVaseCount"))
                {
                    brokenVaseCount = PlayerPrefs.GetInt("BrokenVaseCount");
                }
                else
                {
                    brokenVaseCount = 0;
                }
                brokenVaseCount++;
                PlayerPrefs.SetInt("BrokenVaseCount", brokenVaseCount);
                PlayerPrefs.Save();
                GameManager.Instance.DataForAchievementsProgress.NumberOfVaseBreak++;
            }
        }
    }
	
	private void KillPlayer(){
		Debug.Log("Killed by Invoked Kill Player from BreakableObstacle Script");
		GameManager.Instance.PlayerController.Die(gameObject , true);
	}
}
