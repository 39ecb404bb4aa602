using UnityEngine;

/// <summary>
/// Both members are empty, so achievement data is not shown.
/// </summary>
public class AchievementLoader : MonoBehaviour {
	public UISlicedSprite AchievementName; 
	public UISlicedSprite CompletionIcon;
	
	void Awake(){
		
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void UpdateAchievementData(Achievement achievement){
	}
}
