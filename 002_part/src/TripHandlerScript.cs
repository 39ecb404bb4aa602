/*
 * Counts player trips. Setting tripTriggered to true runs OnTrip and flags the enemies. A trip
 * past numberOfTripAllowed kills the player, and each allowed trip schedules Reset after
 * TimeToResetTrip seconds to clear the count.
 */
using UnityEngine;

public class TripHandlerScript : MonoBehaviour {


	public int numberOfTripAllowed;
	public float TimeToResetTrip;
	
	int tripCount;
	bool _tripTriggered;


	public int TripCount {
		get {
			return tripCount;
		}
	}

	private static TripHandlerScript _instance = null;
	public static TripHandlerScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(TripHandlerScript)) as TripHandlerScript;
			}
			return _instance;
		}
	}
	
	public bool tripTriggered{
		get{
			return _tripTriggered;
		}
		set{
			_tripTriggered=value;
			if (_tripTriggered)
			{
				OnTrip();
				EnemiesHandlerScript.Instance.tripTriggered=true;
			}
		}
	}

	// Use this for initialization
	void Awake ()
	{
		tripCount = 0;
	}


	/// <summary>
	/// track the number of trips made by the player. 
	/// if number exceeds the allowed count, die. 
	/// </summary>
	void OnTrip()
	{
		if(tripTriggered)
		{
			// Cancelling the pending Reset restarts the window. With one trip allowed, a second
			// trip before TimeToResetTrip ends gives a count of 2 and death.
			CancelInvoke("Reset");
			tripCount++;
			if (tripCount>numberOfTripAllowed)
				OnDeath();
			else {
				OnLegalTrip();
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.Trip,false);
				
			}
			// Clearing the flag through the setter runs nothing else, because OnTrip is only
			// called for true.
			tripTriggered=false;
		}
	}


	internal void OnDeath() {
		GameManager.Instance.PlayerController.Die (gameObject, true);
		tripCount=0;
	}

	void OnLegalTrip() {
		if(GameManager.Instance.currentState.Name != "playingTutorial")
		{
			GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying++;
		}
		Invoke("Reset", TimeToResetTrip);
	}

	public void Reset() {

	    CancelInvoke ("KillPlayer");
		tripCount=0;
	}

}
