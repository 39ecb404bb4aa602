/*
 * Keeps a list of friends' run distances sorted from nearest to farthest and, while a run is being
 * played, follows them in that order. Update takes the next distance through
 * FindNextFollowingDistance, shows a single shared marker once the player is close, and names the
 * friend on the HUD when the player passes. ActivateMarker places that marker by walking
 * FindPosition forward through the track segments from the player.
 */
using UnityEngine;
using System.Collections;

public class FriendsMarkerManager : MonoBehaviour {
	
	public GameObject markerPrefab;
	
	GameObject marker;
	
	/// <summary>
	/// Holds FriendsMarkerData items in ascending distance order, as kept by AddFriendData.
	/// </summary>
	private System.Collections.ArrayList allFriendsData;

	private static FriendsMarkerManager _instance = null;
	
	int indexToAdd;
	
	float followingDistance;
	
	string FollowingName = string.Empty;
	
	/// <summary>
	/// -1 means no friend is followed yet; Update resets it whenever play stops, so the next run
	/// starts again from the nearest friend.
	/// </summary>
	int followingindex=-1;
	
	/// <summary>
	/// How many world units ahead of the player the marker appears, and how close the player must
	/// be before it shows.
	/// </summary>
	float distanceAtDisplayMarker = 50;
	
	bool markerPlaced;

	public System.Collections.ArrayList FriendsData{
		get{
			return allFriendsData;
		}
	}
	
	
	public static FriendsMarkerManager instance{
		get{
			if(_instance == null){
				// Looked up once on first access and then cached.
				_instance = FindObjectOfType(typeof(FriendsMarkerManager)) as FriendsMarkerManager;  
			}
			return _instance;       
		}
	}
	
	void Awake()
	{
		// One marker is made and then reused for every friend, starting hidden.
		marker = (GameObject)Instantiate(markerPrefab,Vector3.zero, Quaternion.identity);

		allFriendsData = new System.Collections.ArrayList() ;
		
		marker.SetActiveRecursively(false);
		
		if(Application.platform == RuntimePlatform.WindowsEditor){//test
			AddFriendData("Testing",372);
		}
		
		if(PlayerPrefs.HasKey("TEST_FRIENDMARKER_DISTANCE") && PlayerPrefs.GetInt("TEST_FRIENDMARKER_DISTANCE")>0){
			AddFriendData("SizzleFriend",PlayerPrefs.GetInt("TEST_FRIENDMARKER_DISTANCE"));
		}
	}
	
	
	/// <summary>
	/// Inserts at the first slot whose distance is not smaller, keeping ascending order; a tie goes
	/// before the existing entry. Example: list [100, 300], adding 200 moves the index past 100,
	/// stops at 300, and gives [100, 200, 300].
	/// </summary>
	public void AddFriendData(string NameOfFriend,int DistanceCovered){
		
		FriendsMarkerData tmpFriendsTMPData = new FriendsMarkerData();
		
		indexToAdd = 0;
		
		tmpFriendsTMPData.friendName = NameOfFriend;
		
		tmpFriendsTMPData.distance = DistanceCovered;
		
		if(allFriendsData.Count>0){
			
			
			if(DistanceCovered<(allFriendsData[0] as FriendsMarkerData).distance){
				indexToAdd=0;
			}else{
				while(indexToAdd<allFriendsData.Count && 
				      DistanceCovered > (allFriendsData[indexToAdd] as FriendsMarkerData).distance){
					indexToAdd++;
		}
		
		}
		}
		
		allFriendsData.Insert(indexToAdd, tmpFriendsTMPData);
		
	}
	
	/// <summary>
	/// Hides the marker and moves to the next friend. The caller must ensure another entry exists;
	/// Update checks this first.
	/// </summary>
	public void FindNextFollowingDistance(){
		
		marker.SetActiveRecursively(false);
		
		followingindex++;
		
		followingDistance = (allFriendsData[followingindex] as FriendsMarkerData).distance;
		
		FollowingName =  (allFriendsData[followingindex] as FriendsMarkerData).friendName;
		
	}
	
	/// <summary>
	/// During a run with the friends marker on in Options, follows the friends from the nearest: the
	/// marker shows once the player is within distanceAtDisplayMarker of the friend followed, and
	/// passing the friend names them on the HUD and moves on to the next, up to the last.
	/// </summary>
	void Update(){
		
		if(GameManager.Instance.currentState == null || GameManager.Instance.currentState.Name != "playingGame" || !DataManager.Instance.isFriendMarkerOn || allFriendsData.Count == 0){
			followingindex = -1;
			return;
		}
		
		float travelled = GameManager.Instance.PlayerController.DistanceTravelled;
		
		if(followingindex < 0){
			FindNextFollowingDistance();
			markerPlaced = false;
		}
		
		// Example: with a friend at 372, the marker shows once travelled reaches 322.
		if(!markerPlaced && followingDistance - travelled <= distanceAtDisplayMarker){
			ActivateMarker();
			markerPlaced = true;
		}
		
		if(travelled > followingDistance){
			MenuManager.Instance.hudRef.ShowFriendMakerTitle(FollowingName);
			if(followingindex < allFriendsData.Count - 1){
				FindNextFollowingDistance();
				markerPlaced = false;
			}else{
				// No friend is left to pass in this run.
				followingDistance = float.MaxValue;
			}
		}
	}
	
	void ActivateMarker(){
		
		marker.transform.localPosition =  FindPosition(SegmentsGenerator.Instance.CurrentSegment, GameManager.Instance.PlayerController.PlayerCenterPos , distanceAtDisplayMarker);

		// Flatten the marker's local height to zero
		marker.transform.localPosition -= (Vector3.up * marker.transform.localPosition.y);
		
		marker.SetActiveRecursively(true);
		
		Debug.Log("Distance From Player : " + Vector3.Distance(GameManager.Instance.PlayerController.PlayerCenterPos, marker.transform.position));
	}
	
	/// <summary>
	/// Walks segment by segment. If the current segment's end is farther than distance, the point
	/// lies along its forward direction; otherwise the distance to the end is used up and the walk
	/// continues from that end into the first child segment. Example: 50 wanted, 30 to the end, so
	/// 20 more along the next segment. It also turns the marker to face along the chosen segment.
	/// </summary>
	Vector3 FindPosition(Segment Seg,Vector3 startPos,float distance){
		//we want to move "distance" world units along the forward vector of the segment
		Debug.Log("FindPositionCheck:" + (Vector3.Distance(startPos,Seg.NextSegmentPoints[0].position)>distance)  + ",PlayerPos:" + GameManager.Instance.PlayerController.PlayerCenterPos + ",SegEnd:" + Seg.NextSegmentPoints[0].position  + ",Distance:" + distance);
		if(Vector3.Distance(startPos,Seg.NextSegmentPoints[0].position)>distance){
			
			marker.transform.forward = Seg.transform.forward;
			
			return startPos + (Seg.transform.forward*distance);
			
		}else{
			//have to iterate further
			
			return( FindPosition( Seg.SegmentNode.Children[0].GetData() , Seg.NextSegmentPoints[0].position , distance - Vector3.Distance(startPos,Seg.NextSegmentPoints[0].position)));
			
		}
	}	
}
