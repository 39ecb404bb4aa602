using UnityEngine;

/// <summary>
/// A group of coins placed at one height level; it gives its level to the coins under it and
/// counts them among the coins spawned in the run (the continue price rests on that count).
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
			GameManager.Instance.CoinsSpawnedInLevel++;
		}
	}
}
