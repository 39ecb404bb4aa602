/*
 * Draws a debug IMGUI panel on the left of the screen, starting 55% down, 20% wide and 40% tall. A
 * toggle switches it between editing ambient brightness and editing this directional light's
 * intensity and its X and Y rotation. Every OnGUI pass writes the slider values straight into
 * RenderSettings or into this light and its transform.
 */
using UnityEngine;

public class DirectionLightAdjustment : MonoBehaviour
{
	private float rotX = 45;
	private float rotY;
	private float intensity = 0.5f;
	private Light light;
	private Rect rect;
	
	private float brightness;
	private bool doAmbient = true;
	
	// Use this for initialization
	void Start () {
		light = GetComponent<Light>();
		rect = new Rect(Screen.width*0, Screen.height*0.55f, Screen.width*0.2f, Screen.height*0.4f);
		// Ambient light is treated as grey, so only its red channel seeds the slider.
		brightness = RenderSettings.ambientLight.r;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		GUILayout.BeginArea(rect);
		
		doAmbient = GUILayout.Toggle(doAmbient, "Ambient Light");
		
		if(doAmbient){
			GUILayout.Label("Ambient Light Properties");

			GUILayout.Label("Brightness: " +  brightness);
			brightness = GUILayout.HorizontalSlider(brightness, 0, 1);
			
			// Brightness is used for all four channels, so 0.5 gives mid grey at half alpha.
			RenderSettings.ambientLight = new Color(brightness, brightness, brightness, brightness);
		}
		else{
			GUILayout.Label("Directional Light Properties");
			
			GUILayout.Label("Intensity: " + intensity);
			intensity = GUILayout.HorizontalSlider(intensity, 0, 5);
			
			GUILayout.Label("Rotation Around Y: " +  rotY);
			rotY = GUILayout.HorizontalSlider(rotY, -90, 90);

			GUILayout.Label("Rotation Around X: " +  rotX);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			rotX = GUILayout.VerticalSlider(rotX, -90, 90);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			

			// This is reapplied on every GUI pass, so in directional mode it overrides rotation
			// set elsewhere.
			transform.localRotation = Quaternion.Euler(rotX, rotY, 0);		
			
			light.intensity = intensity;
		}		
		
		GUILayout.EndArea();
	}
}
