/*
 * Base for collectible power-ups. It loads a per-type upgrade level from PlayerPrefs at start,
 * keeps the item facing along the camera's view, and on pickup records the game timer and hides
 * the visual. Subclasses override pickup, warning and removal.
 */
using UnityEngine;

public class PowerUp : InteractiveItem
{                
    public PowerUpTypes powerUpType;
    public PowerUpTypes PowerUpType
    {
        get { return powerUpType; }
        set { powerUpType = value; }
    }

    protected int powerUpLevel = 0;
    private float powerUpStartTime;
    public bool sendWarningMessage = true;
    public float powerUpDuration = 2.0f;




    protected override void Start()
    {
        base.Start();
        
        // The key is the enum name plus "_level"; on first run the default level 0 is stored.
        if (PlayerPrefs.HasKey(powerUpType + "_level"))
        { 
            powerUpLevel = PlayerPrefs.GetInt(powerUpType + "_level");
        }
        else
        {
            PlayerPrefs.SetInt(powerUpType + "_level", powerUpLevel);
        }

    }


    protected override void Update()
    {
        base.Update();
        transform.forward = Camera.main.transform.forward;
    }

    protected override void OnPickup(GameObject playerGO)
    {
        base.OnPickup(playerGO);

        powerUpStartTime = GameManager.Instance.TimerTimeInSeconds;
        // Finds the first Renderer on this object or its children.
        GetComponentInChildren<Renderer>().enabled = false;

    }

    protected virtual void RemovePowerUp()
    {              
        GameManager.Instance.SendMessageToPlayer("RemovePowerUp", this);        
        Destroy(gameObject);            
    }

    protected virtual void WarningPowerUp() { }

    private void FillTheGap() { }
}
