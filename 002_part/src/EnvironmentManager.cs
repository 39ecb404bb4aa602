using UnityEngine;

/// <summary>
/// Supplies the props that EnvironmentSpawner places beside the track: a prefab picked at random
/// from the small or the paired props (null when the list is empty).
/// </summary>
public class EnvironmentManager : MonoBehaviour
{
	public static EnvironmentManager Instance;

	public GameObject[] smallObjects;
	public GameObject[] doubleObjects;

	void Awake()
	{
		Instance = this;
	}

	public GameObject GetSmallObject()
	{
		return PickRandom(smallObjects);
	}

	public GameObject GetDoubleObject()
	{
		return PickRandom(doubleObjects);
	}

	GameObject PickRandom(GameObject[] prefabs)
	{
		if (prefabs == null || prefabs.Length == 0)
			return null;
		return prefabs[Random.Range(0, prefabs.Length)];
	}
}
