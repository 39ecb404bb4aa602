using UnityEngine;

/// <summary>
/// A utility's price and how many the player holds. A struct: DataManager writes the fields of
/// array elements and writes changed copies back.
/// </summary>
public struct UtilitiesData
{
	public UtilitiesTypes type;
	public int purchaseAmount;
	public int purchasedCount;
}
