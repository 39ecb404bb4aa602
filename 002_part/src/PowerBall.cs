/*
 * Adds coins on pickup, chosen by the upgrade level the base class loaded.
 */
using UnityEngine;


public class PowerBall :  PowerUp
{                        
    public int[] CoinValues = new int[]{10,15,25,35,45,55};

    protected override void Start()
    {
        base.Start();
        PowerUpType = PowerUpTypes.MegaCoin;        
    }

    protected override void OnPickup(GameObject playerGO)
    {
        base.OnPickup(playerGO);

        // Level 0 gives 10 coins and level 5 gives 55.
        GameManager.Instance.AddCoin(CoinValues[powerUpLevel]);
    }
}
