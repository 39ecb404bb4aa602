// Stand-in for the FingerGestures input library's global events (the library and the touch screen are
// not available here): the game subscribes to these events, and the host raises them through the
// Fire* methods in place of the gesture recognisers.
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Left, Right, Up, Down, None }

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void DragEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void DragEndEventHandler(Vector2 fingerPos);
	public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);

	public static event FingerDownEventHandler OnFingerDown;
	public static event TapEventHandler OnTap;
	public static event FingerTapEventHandler OnFingerTap;
	public static event DragEventHandler OnDragBegin;
	public static event DragEventHandler OnDragMove;
	public static event DragEndEventHandler OnDragEnd;
	public static event SwipeEventHandler OnSwipe;

	/// <summary>The direction of the (normalised) vector's dominant axis if that component reaches 1 - tolerance, else None.</summary>
	public static SwipeDirection GetSwipeDirection(Vector2 dir, float tolerance)
	{
		float min = Mathf.Clamp01(1f - tolerance);
		if (Mathf.Abs(dir.x) >= Mathf.Abs(dir.y))
			return dir.x >= min ? SwipeDirection.Right : -dir.x >= min ? SwipeDirection.Left : SwipeDirection.None;
		return dir.y >= min ? SwipeDirection.Up : -dir.y >= min ? SwipeDirection.Down : SwipeDirection.None;
	}

	/// <summary>A swipe from the screen centre at 1000 pixels a second.</summary>
	public static void FireSwipe(SwipeDirection direction)
	{
		if (OnSwipe != null) OnSwipe(new Vector2(Screen.width / 2, Screen.height / 2), direction, 1000f);
	}

	/// <summary>A tap of finger 0: OnFingerTap, then OnTap.</summary>
	public static void FireTap(Vector2 fingerPos, int tapCount)
	{
		if (OnFingerTap != null) OnFingerTap(0, fingerPos, tapCount);
		if (OnTap != null) OnTap(fingerPos, tapCount);
	}
}
