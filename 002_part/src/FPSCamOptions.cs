/*
 * While the boost power-up is active, draws debug sliders at mid-screen height. They edit the
 * player's FPSCamHeight from 0 to 10 and the follow camera's FPSCamRotationX from -10 to 10. Each
 * is drawn only when its reference is assigned.
 */
using UnityEngine;

public class FPSCamOptions : MonoBehaviour {
	public PlayerController playerControllerScript;
	public FollowCam followCamScript;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI () {
		if(PowerUpsManager.Instance.IsBoostActivated){
			if(playerControllerScript != null){
				GUI.Label(new Rect(0,Screen.height/2,150,20),"FPSCamHeight: "+playerControllerScript.FPSCamHeight.ToString("0.0"));
				playerControllerScript.FPSCamHeight = GUI.HorizontalSlider(new Rect(160,Screen.height/2,100,20),playerControllerScript.FPSCamHeight,0,10.0f);
			}
			if(followCamScript != null){
				GUI.Label(new Rect(0,Screen.height/2 + 30,150,20),"FPSCamRot: "+followCamScript.FPSCamRotationX.ToString("0.0"));
				followCamScript.FPSCamRotationX =  GUI.HorizontalSlider(new Rect(160,Screen.height/2 + 30,100,20), followCamScript.FPSCamRotationX, -10f, 10f);
			}
		}
	}
}
