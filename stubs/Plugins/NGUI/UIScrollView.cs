// Stand-ins for NGUI's UIScrollView, UIDragScrollView and UIGrid (the NGUI UI library is not available
// here). The scroll view remembers where its contents started and ResetPosition puts them back; the grid
// lays its active children out in rows or columns of cellWidth x cellHeight.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPosition;

	void Awake()
	{
		mStartPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;

	/// <summary>Places the children from the top left: along a row (Horizontal) or a column, wrapping after maxPerLine.</summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!hideInactive || child.gameObject.activeInHierarchy) children.Add(child);
		}
		if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0, y = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
