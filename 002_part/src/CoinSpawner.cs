using UnityEngine;

/// <summary>
/// A group of coins placed at one height level; it gives its level to the coins under it.
/// </summary>
public class CoinSpawner : MonoBehaviour {

	public enum CoinSpawnerLevels {
		Ground,
		Middle,
		Top
	}

	public CoinSpawnerLevels level = CoinSpawnerLevels.Ground;

	void Start () {
		foreach (Coin coin in GetComponentsInChildren<Coin>()) {
			coin.thisCoinLevel = level;
		}
	}
}
