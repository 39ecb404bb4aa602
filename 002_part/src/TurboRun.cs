/*
 * A speed-boost pickup that turns a purchase-count-based value into an effect duration. It passes
 * that duration to the power-up manager and, outside the tutorial, counts toward achievements.
 */
using UnityEngine;

public class TurboRun : PowerUp
{
    /// <summary>
    /// Indexed by purchase count; counts 0 and 1 both give 250.
    /// </summary>
    public int[] Duration = new int[]{250,250,300,400,500,600};    
    public int SpeedBoost = 50;
    

	protected override void Start()
    {
        base.Start();
        PowerUpType = PowerUpTypes.TurboRun;
    }

    protected override void OnPickup(GameObject playerGO)
    {
        base.OnPickup(playerGO);
        
        // Both operands are int, so this is integer division: 250/50 gives 5 and 300/50 gives 6
        // before widening to float.
        powerUpDuration = Duration[DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount]/SpeedBoost;
        
        GameManager.Instance.AddPowerupCount();
       
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun, powerUpDuration);
        // The destroy is deferred to the end of the frame, so the counter below still runs.
        Destroy(gameObject);

        if (GameManager.Instance.currentState.Name != "playingTutorial")
        {
            GameManager.Instance.DataForAchievementsProgress.NumberOfBoostGet++;
        }
    }

    protected override void WarningPowerUp()
    {
        base.WarningPowerUp();
        
    }

    protected override void RemovePowerUp()
    {        
        base.RemovePowerUp();
    }
}
