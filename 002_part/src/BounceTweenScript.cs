using UnityEngine;

/// <summary>
/// Plays the attached tween forward and then back as one bounce: Bounce clears atMaxBounce and
/// plays forward, and TweenFinished, called as each leg ends, flips the flag so the first end
/// reverses the tween and the second end optionally deactivates the object.
/// </summary>
public class BounceTweenScript : MonoBehaviour {

	UITweener _thisTween;
	UITweener thisTween{
		get{
			if(_thisTween == null){
				_thisTween = gameObject.GetComponent<UITweener>();	
			}
			
			return _thisTween;
		}
	}
	
	
	
	public bool disableAfterBounce;
	public bool atMaxBounce;
	public void Bounce(){
		atMaxBounce = false;
		thisTween.Play(true);
	}
	
	public void TweenFinished(){
		atMaxBounce = !atMaxBounce;
		if(atMaxBounce){
			thisTween.Play(false);
		}else{
			if(disableAfterBounce){
				gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void ResetValue(){
		gameObject.GetComponent<UILabel>().text = "0";
	}
}
