/*
 * Counts down on a label and replays a tween for each number. StartCountDown resets the counter
 * and shows it. Each TweenFinished decrements it and shows the next number until it equals
 * stopCounterValue; then the object deactivates and CountDownFinishedDelegate fires.
 */
using UnityEngine;

public class CountDownScript : MonoBehaviour {

	public delegate void countDelegate();
	public countDelegate CountDownFinishedDelegate;
	
	int counter;
	
	public int startCounterValue;
	public int stopCounterValue;
	
	UILabel _LableRef;
	public UILabel LableRef{
		get{
			if(_LableRef==null){
				_LableRef = gameObject.GetComponent<UILabel>();
				
				//INIT COUNTER VAL HERE
				counter = startCounterValue;
			}
			return _LableRef;
		}
	}
	
	UITweener _TweenRef;
	UITweener TweenRef{
		get{
			if(_TweenRef==null){
				_TweenRef = gameObject.GetComponent<UITweener>();	
			}
			
			return _TweenRef;
		}
	}
	
	public void StartCountDown(){
		counter = startCounterValue;
		Debug.Log("CountDownScript:StartCountDown");
		ShowCountDown();
	}
	
	void ShowCountDown(){
		LableRef.text = counter.ToString();
		ResetTween();
		TweenRef.Play(true);
	}
	
	void ResetTween(){
		TweenRef.ResetToBeginning();
		TweenRef.Toggle();
	}
	
	void TweenFinished(){
		counter--;
		// With start 3 and stop 0 the label shows 3, 2, 1, and the decrement to 0 ends the count.
		if(counter!=stopCounterValue){
			ShowCountDown();
		}else{
			gameObject.SetActiveRecursively(false);
			
			if(CountDownFinishedDelegate != null){
				CountDownFinishedDelegate();
			}
		}
	}
	
	/// <summary>
	/// Runs the finish step at once, skipping the rest of the current number's tween.
	/// </summary>
	public void SpeedUp(){
		TweenFinished();
	}
}
