/*
 * Kills the player when its collider enters this trigger, unless auto mode, an active boost, the
 * Falling state or this trigger's own disable flag rules it out. Firing also sets the shared
 * GameManager.enableDeathTrigger flag, which every DeathTrigger checks and this class never
 * clears, so no second death is raised until other code resets it.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
	private void Start()
	{
		
	}
	
	private void Update()
	{
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !disableTrigger && ! GameManager.Instance.RunInAutoMode 
		    && !PowerUpsManager.Instance.IsBoostActivated && GameManager.Instance.Player.currentState != null && GameManager.Instance.Player.currentState.Name != "Falling" && !GameManager.Instance.enableDeathTrigger )
		{	
			// With deadDrop set, an active invisibility power-up lets the player pass without
			// dying.
			if(deadDrop == true && PowerUpsManager.Instance.IsInvisibilityActivated == true )
			{
				return;
			}
			
			Segment segment = transform.parent.GetComponent<Segment>();
			if (null != segment && null != segment.Pivot)
			{
				segment.isInPivotTrigger = false;
				GameManager.Instance.PlayerController.allowTurnInput = false;
			}
			GameManager.Instance.enableDeathTrigger = true;
			GameManager.Instance.PlayerController.Die(gameObject, true);
		}
	}
	
	private void DisableTrigger()
	{
		disableTrigger = true;
	}
	
	private void EnableTrigger()
	{
		disableTrigger = false;
	}
	
	private bool isTriggered;
	public bool deadDrop=false;
	public Player.DeathType deathType = Player.DeathType.FallDeath;
	
	bool disableTrigger;
}
