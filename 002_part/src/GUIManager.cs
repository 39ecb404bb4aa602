/*
 * Manages the game's UI pages. Awake indexes the pages set in the Inspector by id and hides them
 * all, and the HUD panel is hidden while the start page is in use. Showing a page enables it,
 * sends it an Activate message, hides its sibling objects and pauses the game.
 */
using UnityEngine;
using System.Collections.Generic;



public class GUIManager : MonoBehaviour {
	
    [System.Serializable]
	public class GUIPage{
		public enum PageID{
			StartPage,
			RestartPage,
			AchievmentsPage
		};
		
		public PageID id;
		public GameObject node;
		
		public void ActivatePage(){
			ActivatePage(true);
		}
		
		/// <summary>
		/// Siblings are compared by name, so a sibling with the same name as this page stays
		/// active. The game is paused whenever the page node exists, whether or not other pages are
		/// hidden.
		/// </summary>
		public void ActivatePage(bool disableOtherPages){
			if(node!=null){
				NGUITools.SetActive(node, true);
				node.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);

				if(disableOtherPages && node.transform.parent != null) {
					for(int i = 0; i < node.transform.parent.childCount; i++) {
						Transform child = node.transform.parent.GetChild(i);
						if(child.gameObject.name != node.name) {
							NGUITools.SetActive(child.gameObject, false);
						}
					}
				}

				GameManager.Instance.PauseGame(true);
			}
		}
		
		public void DeactivatePage(){
			if(node != null && node.active) {
				NGUITools.SetActive(node, false);
			}
		}
	}

	public bool showStartPage = true;

	/// <summary>
	/// Filled in Awake; Add throws if two pages share an id, and later lookups throw if an id was
	/// never configured.
	/// </summary>
	Dictionary<GUIPage.PageID, GUIPage> pagesDict = new Dictionary<GUIPage.PageID, GUIPage>();
	
	public GUIPage[] pages;
	
	private static GUIManager instance = null;

	private Player player;

	private PlayerController controller;
	
	public static GUIManager Instance {
		get{
			if(instance == null){
				GameObject go = GameObject.Find("GUIManager");
				if(go != null) {
					instance = go.GetComponent<GUIManager>();
				}
			}
			return instance;
		}
	}

	private GUIManager() {
	}
	
	// UI
	public UILabel distanceLabel;
	public UILabel coinsLabel;
	public UILabel sponsorCreditsLabel;
	public UILabel totalScoreLabel;

	private string pauseBtnText = "Pause";

	#region Unity Oriented Methods
	Rect windowRect;
	GUIStyle bigLabelStyle;
	
	public UIPanel HUDPanel;
	
	void Awake(){

		// Centred rect with a 10% margin. Example: on a 1920x1080 screen it gives x 192, y 108,
		// width 1536, height 864.
		windowRect = new Rect(Screen.width*0.1f, Screen.height*0.1f, Screen.width*0.8f, Screen.height*0.8f);

		bigLabelStyle = new GUIStyle ();
		
		if(pages.Length > 0) {
			foreach(GUIPage page in pages) {
				pagesDict.Add(page.id, page);
				page.DeactivatePage();
			}
			
			if(showStartPage) {
				//hide HUD
				HUDPanel.enabled = false;
			} else {
				StartGame();
			}
		}
	}

	// Use this for initialization
	void Start () {	
		player = GameManager.Instance.PlayerGO.GetComponent<Player>();
		controller = GameManager.Instance.PlayerGO.GetComponent<PlayerController>();
	}

	
	#endregion
	
	#region Public methods
	void StartGame(){
		
	}
	
	/// <summary>
	/// After the level restarts, the start page is brought back and the game paused if start pages
	/// are used.
	/// </summary>
	void RestartGame(){
		GameManager.Instance.RestartLevel();

		if(showStartPage) {
			GameManager.Instance.PauseGame(true);
			pagesDict[GUIPage.PageID.StartPage].ActivatePage();
		}
	}
	
	public void ShowRestartPage(){
		
		
		pagesDict[GUIPage.PageID.RestartPage].ActivatePage();
		
	}
	
	public void HideRestartPage(){
		
		pagesDict[GUIPage.PageID.RestartPage].DeactivatePage();
		
	}
	
	void TogglePauseString(){
		// Picks the pause button text from the game's current pause state.
		if(GameManager.Instance.IsPaused()){
			pauseBtnText = "Unpause";
		}else{
			pauseBtnText = "Pause";
		}
	}
	
	void ShowAchievementsPage(){
		
		pagesDict[GUIPage.PageID.AchievmentsPage].ActivatePage();
		
		// Hides the HUD behind the achievements page; CloseAchievementsPage turns it back on.
		HUDPanel.enabled = false;
		
	}
	
	void CloseAchievementsPage(){
		pagesDict[GUIPage.PageID.AchievmentsPage].DeactivatePage();
		
		HUDPanel.enabled = true;
		
	}
	#endregion
	

}
