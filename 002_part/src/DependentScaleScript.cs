using UnityEngine;

/// <summary>
/// Holds a reference only and does nothing with it.
/// </summary>
public class DependentScaleScript : MonoBehaviour {

	public UpdateScaleScript DependentObject;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
