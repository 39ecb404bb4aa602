/*
 * A test harness: OnGUI applies the inspector's timescale each GUI pass, and its button sets the
 * clip named by currentAnimation on obj to loop, plays it and logs its name and length.
 */
using UnityEngine;

public class AnimationTestScript : MonoBehaviour {

	public AnimationTypes currentAnimation;
	public GameObject obj;
	public AnimationClip clipToPlay;
	public float timescale=1;
	
	
	// Use this for initialization
	void Start () {
		currentAnimation=AnimationTypes.run;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		Time.timeScale=timescale;
		if(GUI.Button(new Rect(Screen.width/2-50,Screen.height*0.9f-30,100,60),"Update\nAnimation"))
		{
			// The enum value's name is used as the clip key.
			obj.animation[currentAnimation.ToString()].wrapMode=WrapMode.Loop;
			obj.animation.Play(currentAnimation.ToString());
		
			Debug.Log(obj.animation[currentAnimation.ToString()].name+", "+obj.animation[currentAnimation.ToString()].length);
		}
	}
}
