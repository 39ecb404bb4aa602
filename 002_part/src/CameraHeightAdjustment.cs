/*
 * Binds a slider to the main camera's SmoothFollow height using the same 0-to-1 times Max mapping,
 * and shows the height with two decimals.
 */
using UnityEngine;

public class CameraHeightAdjustment : MonoBehaviour {
	
	private SmoothFollow smooth;
	private UISlider slider;
	public UILabel label;
	public float Max = 10;
	
	// Use this for initialization
	void Start () {
		smooth = Camera.main.GetComponent<SmoothFollow>();
		slider = GetComponent<UISlider>();
		slider.sliderValue = smooth.height/Max;
		label.text = smooth.height.ToString("F");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnSliderChange(float step){
		smooth.height = step*Max;
		label.text = smooth.height.ToString("F");
	}
}
