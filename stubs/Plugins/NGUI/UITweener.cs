// Stand-in for NGUI's UITweener (the NGUI UI library is not available here): a tween component that
// moves its factor from 0 to 1 (forward) or 1 to 0 (reverse) over `duration` seconds of the simulated
// clock, after `delay`, hands each factor to OnUpdate, and when it ends disables itself and sends
// `callWhenFinished` to `eventReceiver`. An enabled tweener plays, as in NGUI.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;

	float mFactor;
	float mDirection = 1f;
	bool mStarted;
	float mDelayLeft;

	public float tweenFactor { get { return mFactor; } }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
		}

		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		bool finished = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp(mFactor, 0f, 1f);
		OnUpdate(mFactor, finished);
		if (!finished) return;

		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Enables the tween and plays it from its current factor toward 1 (forward) or 0.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Puts the factor back at the start of the current direction; the delay applies again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection > 0f ? 0f : 1f;
		OnUpdate(mFactor, false);
	}

	/// <summary>Plays toward the other end: in reverse once the factor has left 0, forward otherwise.</summary>
	public void Toggle()
	{
		mDirection = mFactor > 0f ? -1f : 1f;
		enabled = true;
	}

	/// <summary>Applies the factor to the target; each kind of tween overrides it.</summary>
	protected virtual void OnUpdate(float factor, bool isFinished)
	{
	}
}
