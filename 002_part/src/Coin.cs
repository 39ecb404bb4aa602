/*
 * A coin that can be moved between lanes, pulled to the player by the magnet and collected.
 * ApplyPositionUpdate applies defaultPath once through PositionCoin and MoveLeftOrRight.
 * ActionOnCollision shifts the lane to fit an AvailablePath found by a raycast hit. KeepLeftLane
 * and KeepRightLane set the lane offset directly. Every one of these movers does nothing once
 * disablePositionUpdates is set. Update watches the distance to the player and switches to
 * following once the magnet is active. OnPickup plays a rising sound, adds the value and destroys
 * the coin.
 */
using System;
using UnityEngine;

public class Coin : InteractiveItem {
	
	private bool inRange = false;
	private bool followPlayer = false; // Make this true to see the magnet trigger effect
    private bool updatedPosition = false;
	
	private GameObject playerGO;
	private Player player;
	
	private float timeAtStartOfFollow = 0.0f;
	
	public int value = 1;
    private float RotationSpeed = 10;
    private float rotY = 0.0f;
	
	/// <summary>
	/// Lateral lane offset in local units. MoveLeftOrRight and the collision shifts move by it,
	/// while the Keep methods place the coin exactly at plus or minus this value.
	/// </summary>
	public float deltaX = 0.8f;

    public bool disablePositionUpdates = false;
    private bool movedLeft = false;
    private bool movedRight = false;

    private int maxCoinSound = 7;

    public CoinSpawner.CoinSpawnerLevels thisCoinLevel;

    /// <summary>
    /// Cached in Start along with its original radius, so Update can restore that radius after a
    /// boost.
    /// </summary>
    private SphereCollider pickupSphere;
    private float defaultRadius;
	
	protected override void Start () {
		
		base.Start ();
		pickupSphere = GetComponent<SphereCollider>();
		defaultRadius = pickupSphere.radius;
		this.playerGO = GameManager.Instance.PlayerGO;
		this.player = GameManager.Instance.Player;
		// The int overload excludes the maximum, so the speed is 65 to 84.
		RotationSpeed = UnityEngine.Random.Range(65, 85);
	}

    public bool defaultPositionSetOnce = false;
    public Vector3 fwdVec = Vector3.forward;
	
	public void ApplyPositionUpdate()
	{
        if (updatedPosition)
            return;

		// The flag stops the default lane from being applied twice, which would shift the coin by
		// deltaX a second time.
		if(defaultPositionSetOnce == false)
		{

			PositionCoin (defaultPath);
			defaultPositionSetOnce = true;
		}
	}

    public AvailablePath.AvailablePathEnum defaultPath = AvailablePath.AvailablePathEnum.Center;

    public string status = string.Empty;
	
	void PositionCoin( AvailablePath.AvailablePathEnum path){

                if (disablePositionUpdates)
                    return;
				
				switch (path) {
				case AvailablePath.AvailablePathEnum.Right:
				// The move is relative. Right translates by +deltaX and Left by -deltaX from
				// wherever the coin is now, and Center leaves it in place.
				if((movedRight == false) || (movedLeft == false)){
					{
						MoveLeftOrRight(deltaX);
					}
				}
				    break;

				case AvailablePath.AvailablePathEnum.Left:
				    if ((movedRight == false) || (movedLeft == false)){
					{
						MoveLeftOrRight(-deltaX);
					}
				}
				    break;
				case AvailablePath.AvailablePathEnum.Center:
				    break;



				default:
				    break;
				}	
	
	
	}

    /// <summary>
    /// Returns true when the hit collider carries an AvailablePath, after moving the coin to fit
    /// that path's allowed lane. Otherwise it returns false and does not move the coin.
    /// </summary>
    bool ActionOnCollision(RaycastHit hit, int factor)
    {
            AvailablePath path;
            float ZColliderSize = 0.8f;
            float ZColliderPos = 2.5f + ZColliderSize; //Player Position.z to Coin Position.z : Current 2.5f

            if ((path = hit.collider.gameObject.GetComponent<AvailablePath>()) != null)
            {
                if (path != null)
                {
                    AvailablePath.AvailablePathEnum allowPath = path.AllowedPath;
                    switch (allowPath)
                    {
                        case AvailablePath.AvailablePathEnum.Left:
                        case AvailablePath.AvailablePathEnum.LeftOrRight:
                        case AvailablePath.AvailablePathEnum.CenterOrLeft:
                            //Right coin will be converted to Center.
                            if (defaultPositionSetOnce && defaultPath == AvailablePath.AvailablePathEnum.Right)
                            {
                                // Shifts by twice deltaX to the left, for example 1.6 units with
                                // the default 0.8. A coin already shifted right by deltaX
                                // therefore ends deltaX to the left of its starting spot.
                                transform.Translate(new Vector3( -(2f * deltaX), 0f, 0f));
                            }
                            //Left coin doesnt need to change its position
                            else if (defaultPositionSetOnce && defaultPath == AvailablePath.AvailablePathEnum.Left)
                            {}
                            //Center coin will be converted to Left.
                            else
                            {
                                // Any coin not placed left or right moves one deltaX to the left.
                                transform.Translate(new Vector3(-deltaX, 0f, 0f));
                            }
                            break;
                        case AvailablePath.AvailablePathEnum.Right:
                        case AvailablePath.AvailablePathEnum.CenterOrRight:

                            if (defaultPositionSetOnce && defaultPath == AvailablePath.AvailablePathEnum.Left)
                            {
                                // Mirror case: a coin placed left moves 2 * deltaX to the right,
                                // and any other coin not already placed right moves one deltaX to
                                // the right.
                                transform.Translate(new Vector3(2f * deltaX, 0f, 0f));
                            }
                            else if (defaultPositionSetOnce && defaultPath == AvailablePath.AvailablePathEnum.Right)
                            {}
                                //Coin doesnt need to change its position 
                            else
                            {
                                transform.Translate(new Vector3(deltaX, 0f, 0f));
                            }
                            break;
                        case AvailablePath.AvailablePathEnum.Top:
                            //Allow true default coin position.
                            if (!defaultPositionSetOnce)
                                 PositionCoin(defaultPath);
                            break;


                    } //End  switch
                }
                return true;
            }//End If Found available path component
            return false;
        }
	
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		
		if(followPlayer)
		{
			// t is the elapsed follow time divided by 1.3 s, and Vector3.Lerp clamps t at 1. From
			// 1.3 s on the coin sits on the player. At 0.65 s it covers half of the remaining gap
			// each frame, so it closes in faster than a straight-line move.
			transform.position = Vector3.Lerp(transform.position, playerGO.transform.position, (GameManager.Instance.TimerTimeInSeconds-timeAtStartOfFollow)/(1.3f));
		}
		else
		{
			// If not in range
			if(inRange == false) {
				// Within 15 units inRange is set, and nothing clears it. The magnet is checked
				// only after that, and once following starts it never stops.
				if(Vector3.Distance(transform.position, playerGO.transform.position) < 15) {
					inRange = true;
				}
			}
			else {
				
				if(PowerUpsManager.Instance.IsMagnetActivated) {
					followPlayer = true;
					timeAtStartOfFollow = GameManager.Instance.TimerTimeInSeconds;
				}
			}
		}
		
		if(PowerUpsManager.Instance.IsBoostActivated) {
			// During boost the pickup radius is 1.5 so coins are easier to collect; after it the
			// coin's own radius is back.
			pickupSphere.radius = 1.5f;
		}
		else
			pickupSphere.radius = defaultRadius;
	}
	
	protected override void OnPickup(GameObject playerGO) {
		base.OnPickup (playerGO);
		// The counter is capped at 7, so at most seven rising coin sounds are used, starting at
		// StarGet1.
		if (GameManager.Instance.coinPickupCounter < maxCoinSound){
			GameManager.Instance.coinPickupCounter++;
		}
		GameManager.Instance.lastCoinPickedTime = Time.realtimeSinceStartup;
		// The counter was just raised if it was below 7. For example, a first pickup from 0
		// becomes 1 and plays StarGet1, and the seventh and later pickups play StarGet1 + 6.
		SoundsManager.Instance.PlaySoundWithRepeat( (SoundsManager.LevelSoundsEnum)((int)SoundsManager.LevelSoundsEnum.StarGet1 + (GameManager.Instance.coinPickupCounter-1) ) );
		if(GameManager.Instance.DoubleCoins 
		  ||(PowerUpsManager.Instance.WillMagnetDoubleCoinValue && PowerUpsManager.Instance.IsMagnetActivated))
		{
			// The doubling applies to this instance just before the value is added, so a value of
			// 1 adds 2.
			value = value * 2;
		}
		GameManager.Instance.AddCoin(value);
		// Unity delays Destroy until the end of the frame, so the HUD call below still runs.
		Destroy(gameObject);
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.hudRef.ShowFlyingCoin(thisCoinLevel);
        }
	}
	
	private void Hide(){
		gameObject.SetActiveRecursively(false);
	}


    internal void KeepLeftLane()
    {
        if (disablePositionUpdates)
            return;

        if (!movedLeft)
        {
            // Sets the local x to exactly -deltaX and keeps y and z, unlike MoveLeftOrRight, which
            // adds to the current position.
            transform.localPosition = new Vector3(-deltaX, transform.localPosition.y, transform.localPosition.z);
        }
    }

    internal void KeepRightLane()
    {
        if (disablePositionUpdates)
            return;

        if (!movedRight)
        {
            transform.localPosition = new Vector3(deltaX, transform.localPosition.y, transform.localPosition.z);
        }
    }
	
	void MoveLeftOrRight(float deltaX)
    {
        if (disablePositionUpdates)
            return;

        
        // status builds a readable trace of the delta and the local position before and after the
        // translate. It does not affect movement.
        status = "Delta: " + deltaX;
		//Set Position
		if(Mathf.Abs(fwdVec.x) > 0.5f)
		{ 
            status += " ; Z-Axis; b4: " + transform.localPosition;
			transform.Translate(new Vector3(deltaX, 0f, 0));
            status += " aftr: " + transform.localPosition;
		}
		else
		{
            status += " ; X-Axis; b4: " + transform.localPosition;
            transform.Translate(new Vector3(deltaX, 0f, 0));
            status += " aftr: " + transform.localPosition;
        }
	}
}
