using UnityEngine;

public class CoinsValue : MonoBehaviour {
	
	/// <summary>
	/// This array is never read inside this class.
	/// </summary>
	int[] Distances = new int[] {1500, 1000, 3000, 2500, 2000};
	// Use this for initialization
	void Start () {
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		
	}


	
}
