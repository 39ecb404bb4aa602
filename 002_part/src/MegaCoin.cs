/*
 * A pickup that grants coins at once rather than timing an effect. The amount depends on the
 * upgrade purchase count, then the sound, HUD and achievement counter are updated and the object
 * is destroyed.
 */
using UnityEngine;

public class MegaCoin : PowerUp
{
    public int[] CoinValues = new int[] { 50, 50, 100, 150, 200 };

    void Start()
    {
        PowerUpType = PowerUpTypes.MegaCoin;
    }

    protected override void OnPickup(GameObject playerGO)
    {
        
        // Guards the index: purchase count 2 gives 100 coins, while 5 or more logs an error and
        // grants nothing, though the rest of the pickup still runs.
        if (CoinValues.Length > 0 && DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount < CoinValues.Length)
        {

        GameManager.Instance.AddCoin(CoinValues[DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount]);
        }
        else
        {
            Debug.LogError("Mega Coin Power Upgrade Logic Error:  Coin Values Count: " + CoinValues.Length + " , Upgrade Level: " + DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount);
        }

        SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.GetMegaStar, false);

        GameManager.Instance.AddPowerupCount();

        RemovePowerUp();

        if (MenuManager.Instance != null && MenuManager.Instance.hudRef != null)
        {
            MenuManager.Instance.hudRef.SetCoins(GameManager.Instance.CoinsCollected);
        }                                

        if (GameManager.Instance.currentState.Name != "playingTutorial")
        {
            GameManager.Instance.DataForAchievementsProgress.NumberOfMegaCoinsGet++;
        }
    }

    /// <summary>
    /// Only destroys the object, skipping the base class's message to the player.
    /// </summary>
    protected override void RemovePowerUp()
    {
        Destroy(this.gameObject);
    }



    protected override void WarningPowerUp() { }
}
