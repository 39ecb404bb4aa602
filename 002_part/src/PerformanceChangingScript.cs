/*
 * A test screen whose text fields set how many buttons OnGUI draws and how many Rect values Spike
 * creates, and which logs FingerGestures drag and tap events. Handlers subscribe in OnEnable and
 * unsubscribe in OnDisable. Each event goes through SetResultLable, which scrolls the ResultLabels
 * texts up by one and writes the newest message, stamped with Time.time, into the last label.
 */
using UnityEngine;
using System.Collections;

public class PerformanceChangingScript : MonoBehaviour
{
	public int numberOfButtons;
	public int numberOfVariablesToCreate;

	public GUIText[] ResultLabels;
	
	
	private ArrayList mousePosArray;
	
	Rect gesturesArea = new Rect( 0, 0, Screen.width, Screen.height );
	
	private int counter=0;
	
	void Start ()
	{
		Application.targetFrameRate=60;
		mousePosArray = new ArrayList();
	}
	
	void Spike()
	{
		for (int i=0;i<numberOfVariablesToCreate;i++)
		{
			Rect usingDecoyi=new Rect();	
		}
	}
	
	void OnGUI()
	{
		// Text that is not an integer, an empty field among it, reads as 0.
		int.TryParse(GUI.TextField(new Rect(0,Screen.height/4,150,50),numberOfButtons.ToString()), out numberOfButtons);
		// Every button uses the same Rect, so they overlap in one spot; only the count changes how
		// many are drawn.
		for(int i=0;i<numberOfButtons;i++)
			GUI.Button(new Rect(0,Screen.height/4+60,150,50) , "FPSDroper:"+(i+1));
		int.TryParse(GUI.TextField(new Rect(0,Screen.height/2,150,50),numberOfVariablesToCreate.ToString()), out numberOfVariablesToCreate);
		if(GUI.Button(new Rect(0,Screen.height/2+60,150,50) , "Spike"))
			Spike();
	}
	
	void OnEnable()
	{
		FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	void OnDisable()
	{
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 delta) 
	{ 
		Debug.Log("Drag Begin");
		SetResultLable("Drag Begin");
	}
	
	void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta) 
	{ 
		Debug.Log("::::::::::::::::::::::::::::::FingerGestures_OnDragMove");
		// The drag delta is normalized before classification, and 0.5 is the tolerance passed to
		// GetSwipeDirection.
		FingerGestures.SwipeDirection myDirection=FingerGestures.GetSwipeDirection(delta.normalized,0.5f);
		Debug.Log("DirectionSwipe::"+myDirection);
		SetResultLable("DragDirection::"+myDirection);
	}
	
	void FingerGestures_OnDragEnd(Vector2 fingerPos) 
	{ 
		Debug.Log("::::::::::::::::::::::::::::::FingerGestures_OnDragEnd");
		SetResultLable("Drag Ended");
	}
	
	void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) 
	{ 
		Debug.Log("Tapcount: "+tapCount);
		SetResultLable("Tapped "+tapCount+" times with finger "+fingerIndex);
	}
	
	void SetResultLable(string toEnter)
	{
		// Copying from index 0 upward reads each successor before it is overwritten: with three
		// labels, 0 takes 1, 1 takes 2, then 2 gets the new text.
		for(int i=0;i<ResultLabels.Length-1;i++)
		{
			ResultLabels[i].text=ResultLabels[i+1].text;
		}	
		ResultLabels[ResultLabels.Length-1].text=toEnter+" : "+Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( Input.GetMouseButton(0) )
		{

		}		
		
        if ( Input.GetMouseButtonUp(0) )
		{
		}
	}
}
