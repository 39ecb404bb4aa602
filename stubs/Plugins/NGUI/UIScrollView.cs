// Stand-ins for NGUI's UIScrollView, UIDragScrollView and UIGrid (the NGUI UI library is not available
// here). The scroll view remembers where its contents started and ResetPosition puts them back; the grid
// has no screen to lay its children out on.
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
	/// <summary>NGUI lays the children out on screen; nothing here reads their places.</summary>
	public void Reposition()
	{
	}
}
