using UnityEngine;

public class TwitterTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (Screen.width/2 - 100,Screen.height/2 - 60, 200, 120),"Tweet"))
		{
			PluginsManager.TwiterShare(8990, false);
		}
	}
}
