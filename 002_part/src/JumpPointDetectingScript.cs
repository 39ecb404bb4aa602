/*
 * Records the player's path. StartReading notes the start position and starts a ReadNext loop that
 * samples the player's position every delay seconds and leaves a named marker GameObject there.
 * StopReading ends the loop, logs the X and Z travel and midpoint against the start, marks the
 * midpoint of the first and last samples, logs every sample and resets for the next run.
 */
using UnityEngine;
using System.Collections;

public class JumpPointDetectingScript : MonoBehaviour {
	
	private static JumpPointDetectingScript _instance=null;

	/// <summary>
	/// Finds the scene instance on first access and caches it.
	/// </summary>
	public static JumpPointDetectingScript Instance {
		get {
			if(_instance==null)
			{
				_instance=FindObjectOfType(typeof(JumpPointDetectingScript)) as JumpPointDetectingScript;
			}
			return _instance;
		}
	}
	


	private ArrayList allPositions;
	private bool isReading;
	private float delay = 0.1f;
	private Vector3 initialPos=new Vector3(0,0,0);
	
	// Use this for initialization
	void Awake () {
		allPositions=new ArrayList();
	}
	
	
	public void StartReading()
	{
		initialPos=GameManager.Instance.PlayerController.gameObject.transform.position;
		isReading=true;
		// Sampling at once means allPositions holds at least one entry whenever StopReading
		// reaches its indexing.
		ReadNext();
	}
	
	
	
	void ReadNext()
	{
		allPositions.Add(GameManager.Instance.PlayerController.gameObject.transform.position);
		GameObject reference=new GameObject("Position:"+allPositions.Count);
		reference.transform.position=GameManager.Instance.PlayerController.gameObject.transform.position;
		// Invoke reschedules this method, so the loop runs until CancelInvoke in StopReading.
		Invoke("ReadNext",delay);
	}
	
	public void StopReading()
	{
		// Without a running loop there are no samples to index.
		if(!isReading)
			return;
		CancelInvoke("ReadNext");
		Debug.Log("XDifference:"+((GameManager.Instance.PlayerController.gameObject.transform.position.x-initialPos.x))+":"+"XCenter:"+((GameManager.Instance.PlayerController.gameObject.transform.position.x+initialPos.x)/2));
		Debug.Log("ZDifference:"+(GameManager.Instance.PlayerController.gameObject.transform.position.z-initialPos.z)+":"+"ZCenter:"+((GameManager.Instance.PlayerController.gameObject.transform.position.z+initialPos.z)/2));
		GameObject center=new GameObject("PositionCenter:");
		// Midpoint of the first and last samples: x of 2 and 8 gives 2+(8-2)/2 = 5; y is fixed at
		// -1.
		center.transform.position=new Vector3(((Vector3)allPositions[0]).x+(((Vector3)allPositions[allPositions.Count-1]).x-((Vector3)allPositions[0]).x)/2
			                                  ,-1
				                              ,((Vector3)allPositions[0]).z+(((Vector3)allPositions[allPositions.Count-1]).z-((Vector3)allPositions[0]).z)/2);
		
		for(int i=0;i<allPositions.Count;i++)
		{
			Debug.Log("Positioning on index : "+i+" is : "+((Vector3)allPositions[i]));
		}
		
		allPositions=new ArrayList();
		initialPos=new Vector3(0,0,0);
		isReading=false;
		
	}
	
	
}
