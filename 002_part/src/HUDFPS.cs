using UnityEngine;

/// <summary>
/// GUIText is required because the text is written without a null check.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	public UILabel fpsLable;
	public UILabel deltaTimeLable;
	
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
    private float averageFPS = 0;
    private long readings = 0;
	private GUIText guiText;
	
	void Start()
	{
		// Stays enabled only for the debug GUI in the editor or on Android, or when PlayerPrefs
		// "Testing" is 1. Start still runs to the end when disabled.
		if(MenuManager.Instance.ShowDebugGUI && 
			(Application.platform == RuntimePlatform.OSXEditor || 
			 Application.platform == RuntimePlatform.WindowsEditor || 
			 Application.platform == RuntimePlatform.Android))
		{
		}
		else if ( PlayerPrefs.HasKey("Testing") && PlayerPrefs.GetInt("Testing") == 1 )
		{		
		
		}
		else
		{
			enabled = false;
		}
		
		timeleft = updateInterval;
		guiText = gameObject.GetComponent<GUIText>();
	}
	
	void Update()
	{
		// A frame of a paused game (time scale 0) takes no time and is not counted.
		if(Time.deltaTime <= 0)
			return;
		timeleft -= Time.deltaTime;
		// Each frame adds timeScale/deltaTime. For example, three 0.02 s frames at scale 1 add 50
		// each and average to 50 FPS.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Only frames slower than 0.02 s update this label, so it shows the last slow frame.
		if(Time.deltaTime > 0.02f && deltaTimeLable != null)
		{
			deltaTimeLable.text = Time.deltaTime.ToString();
		}
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
		    // display two fractional digits (f2 format)
			float fps = accum / frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			
			if(fpsLable != null)
			{
				fpsLable.text = format;
			}
			
			guiText.text = format;
			// averageFPS holds a sum of readings; it is divided by readings in OnDestroy.
			readings++;
	       	averageFPS += fps;
			// Bands: 30 and above is green, 10 up to 30 is yellow, below 10 is red.
			if(fps < 30 && fps >= 10)
				{
					if(guiText != null)
					{
					guiText.material.color = Color.yellow;
					}
					if(fpsLable != null)
					{
					fpsLable.color = Color.yellow;
					}
					
				}
			    else if (fps < 10)
				{
					if(guiText != null)
					{
					guiText.material.color = Color.red;
					}
					if(fpsLable != null)
					{
					fpsLable.color = Color.red;
					}
				}
			    else
				{
					if(guiText != null)
					{
					guiText.material.color = Color.green;
					}
					if(fpsLable != null)
					{
					fpsLable.color = Color.green;
					}
				}	
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
	
	void OnDestroy()
	{
		if(readings > 0)
			Debug.Log("Average FPS for level was : " + averageFPS / readings);
	}
}
