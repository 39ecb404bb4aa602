/*
 * An invisibility pickup whose duration grows with the number of upgrade purchases. On pickup it
 * hands that duration to the power-up manager and, outside the tutorial, counts toward
 * achievements. Removal turns invisibility off before the base class cleans up.
 */
using UnityEngine;

public class Invisibility : PowerUp
{
	public int[] Duration = new int[] {6,6,10,14,18,22};

	protected override void Start()
	{
		base.Start();                    
        PowerUpType = PowerUpTypes.Invisibility; 
	}

	protected override void OnPickup(GameObject playerGO)
	{
		base.OnPickup(playerGO);		

		// purchaseCount indexes Duration, so counts 0 to 5 give 6 to 22.
		powerUpDuration = Duration[DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount];
		GameManager.Instance.AddPowerupCount();
		PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Invisibility,  powerUpDuration);
		// Destroy takes effect at the end of the frame, so the achievement count below still runs.
		Destroy(this.gameObject);

        // Increment the counter for the achievements only if it's outside the tutorial
        if (GameManager.Instance.currentState.Name != "playingTutorial")
        {
            GameManager.Instance.DataForAchievementsProgress.NumberOfInvisiblityGet++;
        }
	}

    protected override void WarningPowerUp()
    {
        base.WarningPowerUp();
        GameManager.Instance.PlayerController.InvisibilityWarning();
        GameManager.Instance.Player.WarningPowerUp();
    }
    
    protected override void RemovePowerUp()
    {        
        GameManager.Instance.SendMessageToPlayer("DeactivateInvisibility");
        GameManager.Instance.Player.StopBlinking();
        base.RemovePowerUp();
    }
}
