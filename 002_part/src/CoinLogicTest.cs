using UnityEngine;

public class CoinLogicTest : MonoBehaviour {
	
	private int value;
	private int coinAnalyicsMinValue;
	private int coinAnalyicsMaxValue;
	private float PowerVal;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	//this function calculates the correct result ranges in analytics
	private void function()
	{
		// Any value up to 100, including zero and negatives, falls in the 0–100 bucket.
		if(value<=100)
		{	
			coinAnalyicsMinValue=0;
			coinAnalyicsMaxValue=100;
		}
		else
		{
			// The power of ten is one below the digit count of value-1. For example, 4567 gives
			// 1000, a leading digit of 4, and a range of 4001–5000. 101 and 200 give 101–200.
			PowerVal=Mathf.Pow(10,((value-1).ToString().Length-1));
			coinAnalyicsMinValue=(int) ( (value-1)/ PowerVal);
			coinAnalyicsMaxValue= ( int)   (coinAnalyicsMinValue +1);
			
			coinAnalyicsMinValue=(int) coinAnalyicsMinValue * (int) PowerVal;
			coinAnalyicsMaxValue=(int) coinAnalyicsMaxValue * (int) PowerVal;
			
			// Adding one makes buckets start just above the previous bucket's upper bound, so the
			// bounds do not overlap.
			coinAnalyicsMinValue++;	
		}	
	}
}
