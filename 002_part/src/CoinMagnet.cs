/*
 * Magnet pickup. The duration comes from Duration at the index given by the magnet's purchase
 * count, so a count of 3 gives 16. From a count of 3 upward, it also sets the flag that doubles
 * coin values while the magnet is active. Both steps happen before PowerUpsManager is told.
 */
using UnityEngine;

public class CoinMagnet : PowerUp
{
    public int[] Duration = new int[] { 12, 12, 16, 16, 24, 28 };

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		
		PowerUpType = PowerUpTypes.CoinMagnet;
	}
	
    protected override void OnPickup(GameObject playerGO)
    {
        powerUpDuration = Duration[DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount];
        if (DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount >= 3)
            PowerUpsManager.Instance.WillMagnetDoubleCoinValue = true;
		
		PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.CoinMagnet, powerUpDuration);
        base.OnPickup(playerGO);
        if (GameManager.Instance.currentState.Name != "playingTutorial")
        {
            GameManager.Instance.DataForAchievementsProgress.NumberOfMagnetsGet++;
        }
	}
	
	protected override void RemovePowerUp()
    {
		base.RemovePowerUp ();
	}
}
