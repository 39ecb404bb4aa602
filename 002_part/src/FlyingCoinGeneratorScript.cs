using UnityEngine;

/// <summary>
/// Shows a coin flying on the HUD for each coin picked: "InstantiateCoin"(level) adds a copy of
/// the prefab under this object, raised by levelHeight per coin level, and destroys it after
/// lifeTime seconds.
/// </summary>
public class FlyingCoinGeneratorScript : MonoBehaviour {

	public GameObject flyingCoinPrefab;
	public float levelHeight = 0f;
	public float lifeTime = 1f;

	void InstantiateCoin(int level) {
		GameObject coin = NGUITools.AddChild(gameObject, flyingCoinPrefab);
		coin.transform.localPosition += Vector3.up * levelHeight * level;
		Destroy(coin, lifeTime);
	}
}
