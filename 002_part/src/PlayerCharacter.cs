/*
 * Keeps the character's boost fire hidden unless a boost is active, caches its renderer material
 * for other code, and on each enable passes this character's sound option to the sound manager.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour {

	public GameObject boostFireObj, materialGO;
	public ParticleAtrractor magnetParticleScript;
	private Material playerMaterial;
	public SoundsManager.SoundOptionsEnum soundOption;

	public Material PlayerMaterial{
		get { return playerMaterial;}
	}

	// Use this for initialization
	void Start () {
		//-----If boost is not active, disable the fire strip
		if (boostFireObj != null && PowerUpsManager.Instance.IsBoostActivated == false){
			boostFireObj.SetActiveRecursively(false);
		}
		// Renderer.material returns a per-object instance, so changes through PlayerMaterial
		// affect only this character.
		playerMaterial = materialGO.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	internal void DisableFireStrip(){
		if (boostFireObj != null && PowerUpsManager.Instance.IsBoostActivated == false){
			boostFireObj.SetActiveRecursively(false);
		}

	}
	
	void OnEnable(){
		if (boostFireObj != null && PowerUpsManager.Instance.IsBoostActivated == false){
			boostFireObj.SetActiveRecursively(false);
		}
		SoundsManager.Instance.CurrentSoundOption = soundOption;
	}
}
