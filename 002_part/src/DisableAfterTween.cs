/*
 * When a tween reports it has finished, waits disableAfterTime seconds and then deactivates the
 * object, and destroys it too if destroyObj is set. ResetTweens rewinds, replays and enables the
 * assigned scale and position tweens so the object can be reused.
 */
using UnityEngine;
using System.Collections;

public class DisableAfterTween : MonoBehaviour {
	//Destroy this object or disable
	public float disableAfterTime;
	public bool destroyObj;
	
	public TweenScale scaleTweener;
	public TweenPositionWithRange positionTweener;
	
	void Start(){
	}
	
	public void TweenFinished(){
		StartCoroutine(DisableObject());
	}
	
	IEnumerator DisableObject(){
		yield return new WaitForSeconds(disableAfterTime);
		ResetObject();
	}
	
	public void ResetObject(){
		gameObject.SetActiveRecursively(false);
		
		if(destroyObj){
			Destroy(gameObject);
		}
	}
	
	public void ResetTweens(){
		if(scaleTweener!=null){
			scaleTweener.ResetToBeginning();
			scaleTweener.Toggle();
			scaleTweener.Play(true);
			scaleTweener.enabled = true;
		}
		
		if(positionTweener!=null){
			positionTweener.ResetToBeginning();
			positionTweener.Toggle();
			positionTweener.Play(true);
			positionTweener.enabled = true;
		}
	}
}
