// Stand-in for NGUI's NGUITools helpers (the NGUI UI library is not available here): activation that
// also wakes children left inactive by SetActiveRecursively, and adding a prefab instance under a parent.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	/// <summary>Activates the object; if none of its children is active, activates them all the same way (NGUI's Unity 3.5 compatibility).</summary>
	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++)
			Activate(t.GetChild(i));
	}

	/// <summary>Instantiates the prefab under the parent with identity local transform and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
