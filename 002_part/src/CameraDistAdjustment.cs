/*
 * Binds a slider to the main camera's SmoothFollow distance: the slider stores distance divided by
 * Max, so slider 0.3 with Max 10 gives distance 3, shown as "3.00".
 */
using UnityEngine;

public class CameraDistAdjustment : MonoBehaviour {
	
	private SmoothFollow smooth;
	private UISlider slider;
	public UILabel label;
	public float Max = 10;
	
	// Use this for initialization
	void Start () {
		smooth = Camera.main.GetComponent<SmoothFollow>();
		slider = GetComponent<UISlider>();
		slider.sliderValue = smooth.distance/Max;
		label.text = smooth.distance.ToString("F");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnSliderChange(float step){
		smooth.distance = step*Max;
		label.text = smooth.distance.ToString("F");
	}
}
