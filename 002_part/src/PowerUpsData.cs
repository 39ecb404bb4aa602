using UnityEngine;

/// <summary>
/// A power-up's upgrade level (purchaseCount) and the price of its next level. A struct: DataManager
/// writes the fields of array elements and writes changed copies back.
/// </summary>
public struct PowerUpsData
{
	public PowerUpTypes type;
	public int purchaseCount;
	public int purchaseAmout;
}
