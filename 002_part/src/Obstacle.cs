/*
 * Base obstacle that kills the player on contact and carries the difficulty data used for
 * spawning. OnPickup calls Die at most once per obstacle. It skips the kill in auto mode, during
 * invisibility, while the player is falling, and for distant hits outside normal play.
 * DifficultySetting is XML-serializable data. When the names match, ApplyObstacleSettings copies
 * its weight to the parent segment and to this item, plus the recurrence bounds when the segment
 * is a RecurringSegment.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

public class Obstacle : InteractiveItem {
	
	Player player;
    
    public enum ObstacleAvoidanceActions{
		Jump,
		Slide,
		JumpOrSlide,
		RunOnWall,
		None
	}
	
	public ObstacleAvoidanceActions mainActionForDeathAnimation = ObstacleAvoidanceActions.None;
	
	public Player.DeathType deathType = Player.DeathType.HitObstacleDeath;

    [System.Serializable]
    public class DifficultySetting
    {
        public DifficultyType difficultyType;
        private int weight;
        private int minRecurrence;
        private int maxRecurrence;
        private string obstacleName;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. This one leaves the name empty.
        /// </summary>
        public DifficultySetting()
        {
            obstacleName = string.Empty;
            weight = 0;
            minRecurrence = 1;
            maxRecurrence = 1;
        }

        public DifficultySetting(string obstacleName, int weight = 0, int minRecurrence = 1, int maxRecurrence = 1)
        {
            this.obstacleName = obstacleName;
            this.weight = weight;
            this.minRecurrence = minRecurrence;
            this.maxRecurrence = maxRecurrence;
        }

        /// <summary>
        /// Not serialized, so a deserialized setting keeps an empty name.
        /// </summary>
        [XmlIgnore()]
        public string ObstacleName { get { return obstacleName; } }

        [XmlElement("Weight")]
        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public int MinRecurringSegment
        {
            get { return minRecurrence; }
            set { minRecurrence = value; }
        }

        public int MaxRecurringSegment
        {
            get { return maxRecurrence; }
            set { maxRecurrence = value; }
        }
    }

	public enum DifficultyType{
		Easy,
		Medium,
		Hard,
		VeryHard
	}
	
	public string obstacleName;
	public DifficultyType difficultyType;
	// Use this for initialization

	
	
	void Start () {
		player = GameManager.Instance.Player;
	}
	
	
	
	void ApplyPositionUpdate()
	{
	}

    /// <summary>
    /// Keeps Die to a single call for this obstacle even if the trigger fires again.
    /// </summary>
    private bool killedOnce = false;
	
	protected override void OnPickup(GameObject player){
		base.OnPickup(player);

        Debug.LogError("AI - Obstacle Triggered:" + gameObject.transform.parent.name + " : CurrentState:" + GameManager.Instance.Player.currentState.Name );
		if(!killedOnce && !GameManager.Instance.RunInAutoMode && !PowerUpsManager.Instance.IsInvisibilityActivated && GameManager.Instance.Player.currentState.Name != "Falling")
		{            
            // More than 4 units away while not in "playingGame" drops the hit, and killedOnce
            // stays false.
            if (Vector3.Distance(player.transform.position, transform.position) > 4 && GameManager.Instance.currentState.Name != "playingGame")
            {
                Debug.Log("Illegal Colission avoided!");
                return;
            }

            // With resurrection active the hit sound is skipped, but Die is still called.
            if (!PowerUpsManager.Instance.IsRessurectionActivated)
            {
                SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.HitObstacle, false);
            }

			GameManager.Instance.PlayerController.Die(this.gameObject , true);
			killedOnce = true;
		}
	}

    internal void ApplyObstacleSettings(DifficultySetting settings, Segment parent)
    {
        // Requires a non-empty own name equal to the setting's name. For example, a setting made
        // by the parameterless constructor never matches.
        if (obstacleName != string.Empty && settings.ObstacleName == obstacleName )
        {
            
            if (parent != null)
            {
                // The chained assignment gives the segment and this item the same weight.
                parent.SpawningWeight = SpawningWeight = settings.Weight;

                if (parent is RecurringSegment)
                {
                    (parent as RecurringSegment).min = settings.MinRecurringSegment;
                    (parent as RecurringSegment).max = settings.MaxRecurringSegment;
                }
            }
            else
            {
                Debug.Log("Obstacle found but settings were not applied to its segment. Segment was not found!!");
            }
        }
    }
}
