/*
 * Wraps the legacy Unity Animation component so that a named clip can be played, cross-faded,
 * queued or blended, and reports how long the clip takes. Each short overload fills in defaults
 * (wrap mode Once, layer 1, target weight 1, fade 0.3 s) and passes them on to the longest
 * overload of the same name. Overloads that call ClipExists return 0 when the Animation or the
 * clip is missing. The coroutines wait for the length of a clip and may then run a callback.
 */
using UnityEngine;
using System.Collections;

public sealed class AnimationsHelper {

	/// <summary>
	/// Callback that PlayAnimationWithDelegate runs once the clip's length has passed.
	/// </summary>
	public delegate void AnimationEnded();

	/// <summary>
	/// Must be run through StartCoroutine. If the clip is missing, nothing plays and endFunction is
	/// never called. The wait uses the raw clip length and does not account for clip speed.
	/// </summary>
	public static IEnumerator PlayAnimationWithDelegate(Animation animationParam, 
	                                                    string clipname, 
	                                                    AnimationEnded endFunction) {	
		
	    Debug.Log("AnimationClip : " + animationParam[clipname]);		
		
	 	if (animationParam[clipname] != null) {
            animationParam.Play(clipname);			
			float secs = animationParam[clipname].length;
			Debug.Log("Animation secs : " + secs);						
			 
			yield return new WaitForSeconds(secs);
			
			endFunction();
		}
	 }
	
	/// <summary>
	/// Returns false for a null Animation instead of throwing, so callers can skip their work
	/// safely.
	/// </summary>
	public static bool ClipExists(Animation animation, string clipname)
	{
	    bool clipFound = false;

	 	if (animation != null) 
		{
            if (animation[clipname] != null)
			{
				clipFound = true;
			}			
	    }
		return clipFound;
	}

	 public static float CrossFadeClip(Animation animation, string clipname)
	{
		bool doQueue = false;
		return CrossFadeClip(animation, clipname, doQueue);
	}
	
	public static float CrossFadeClip(Animation animation, string clipname, bool doQueue)
	{
		WrapMode mode = WrapMode.Once;
		return CrossFadeClip(animation, clipname, doQueue, mode);
	}

	/// <summary>
	/// The wrap mode is set before the fade so that it applies to this play. The return value is
	/// the raw clip length, not multiplied by speed.
	/// </summary>
	public static float CrossFadeClip(Animation animation, string clipname, bool doQueue, WrapMode mode)
	{
	    if ( ClipExists(animation, clipname)) {
            animation[clipname].wrapMode = mode;
			
            // A non-queued cross-fade starts now and fades out the other clips. A queued one
            // starts after the clips already playing finish.
            if (doQueue == false) {
                animation.CrossFade(clipname);
            }else {
                animation.CrossFadeQueued(clipname);
            }
				
			
			return animation[clipname].length;
		}
		return 0;
	}
		
	
	public static float PlayClip(Animation anim, string clipname)
	{
    	WrapMode mode = WrapMode.Once;
		return PlayClip(anim, clipname, mode);
	}

	public static float PlayClip(Animation anim, string clipname, WrapMode mode)
	{
    	int layer = 1;
		return PlayClip(anim, clipname, mode, layer);
	}

	/// <summary>
	/// Returns clip length times clip speed. For example, a 2 s clip at speed 1 returns 2, and it
	/// returns 0 when ClipExists fails.
	/// </summary>
	public static float PlayClip(Animation animation, string clipname, WrapMode mode, int layer)
	{
	    if ( ClipExists(animation, clipname)) {
            animation[clipname].layer = layer;
            animation[clipname].wrapMode = mode;
			
           	animation.Play(clipname);


			return animation[clipname].length * animation[clipname].speed;;
		}
		
		return 0;
	}
	
	public static float PlayQueued(Animation anim, string clipname)
	{
    	WrapMode mode = WrapMode.Once;
		return PlayQueued(anim, clipname, mode);
	}

	public static float PlayQueued(Animation anim, string clipname, WrapMode mode)
	{
    	int layer = 1;
		return PlayQueued(anim, clipname, mode, layer);
	}

	/// <summary>
	/// Unlike PlayClip, this does not check ClipExists first, so the caller must make sure the clip
	/// exists before calling it.
	/// </summary>
	public static float PlayQueued(Animation animation, string clipname, WrapMode mode, int layer)
	{
       	animation[clipname].layer = layer;
		animation[clipname].wrapMode = mode;
		
		animation.PlayQueued(clipname);
		
		return  animation[clipname].length * animation[clipname].speed;
	}

	public static float BlendClip(Animation anim, string clipname)
	{
    	WrapMode mode = WrapMode.Once;
		int layer = 1;
		return BlendClip(anim, clipname, mode, layer);
	}
	public static float BlendClip(Animation anim, string clipname, float targetWeight, float fadeLength)
	{
    	WrapMode mode = WrapMode.Once;
		int layer = 1;
		return BlendClip(anim, clipname, mode, layer, targetWeight, fadeLength);
	}
	public static float BlendClip(Animation anim, string clipname, WrapMode mode)
	{
    	int layer = 1;
		return BlendClip(anim, clipname, mode, layer);
	}

	public static float BlendClip(Animation animation, string clipname, WrapMode mode, int layer)
	{
    	float targetWeight = 1.0f;
		float fadeLength = 0.3f;
		return BlendClip(animation, clipname, mode, layer, targetWeight, fadeLength);
	}
	
	public static float BlendClip(Animation animation, string clipname, WrapMode mode, int layer, float targetWeight, float fadeLength)
	{
	    if ( ClipExists(animation, clipname)) {
            animation[clipname].layer = layer;
            animation[clipname].wrapMode = mode;
			
            // Blend moves this clip's weight to targetWeight over fadeLength seconds without
            // stopping other clips.
            animation.Blend(clipname, targetWeight, fadeLength);
			
           	return  animation[clipname].length * animation[clipname].speed;
		}
	
	    return 0;
	}

	
	
	/// <summary>
	/// percentage runs from 0 to 100. For example, a 2 s clip with percentage 50 waits 1 s.
	/// </summary>
	public static IEnumerator WaitForAnimationPercentageComplete(Animation animation, string animString, float percentage)
	{
		yield return new WaitForSeconds(animation[animString].length * percentage/100f);
	}
	
	public static IEnumerator WaitForAnimation(Animation animation, string animString)
	{
		yield return new WaitForSeconds(animation[animString].length);
	}
}
