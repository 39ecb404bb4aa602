using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// One level of the difficulty settings, read from XML. It starts when the run reaches
/// StartDistance and carries the player's limits and the per-obstacle spawn settings:
/// <code>
/// &lt;DifficultyLevel&gt;
///   &lt;LevelName&gt;Easy&lt;/LevelName&gt;
///   &lt;StartDistance&gt;0&lt;/StartDistance&gt;
///   &lt;PlayerSettings&gt;&lt;MaxSpeed&gt;20&lt;/MaxSpeed&gt;&lt;/PlayerSettings&gt;
///   &lt;Obstacles&gt;
///     &lt;Obstacle Name="Vase"&gt;&lt;Weight&gt;5&lt;/Weight&gt;&lt;MinRecurringSegment&gt;1&lt;/MinRecurringSegment&gt;&lt;MaxRecurringSegment&gt;2&lt;/MaxRecurringSegment&gt;&lt;/Obstacle&gt;
///   &lt;/Obstacles&gt;
/// &lt;/DifficultyLevel&gt;
/// </code>
/// </summary>
public class DifficultyLevel
{
	public class PlayerSettings
	{
		[XmlElement("MaxSpeed")]
		public float MaxSpeed;
	}

	/// <summary>
	/// The settings of one obstacle, matched to obstacles by Name.
	/// </summary>
	public class ObstacleSetting
	{
		[XmlAttribute("Name")]
		public string Name;
		[XmlElement("Weight")]
		public int Weight;
		[XmlElement("MinRecurringSegment")]
		public int MinRecurringSegment = 1;
		[XmlElement("MaxRecurringSegment")]
		public int MaxRecurringSegment = 1;
	}

	[XmlElement("LevelName")]
	public string LevelName;

	[XmlElement("StartDistance")]
	public float StartDistance;

	[XmlElement("PlayerSettings")]
	public PlayerSettings playerSettings = new PlayerSettings();

	[XmlArray("Obstacles")]
	[XmlArrayItem("Obstacle")]
	public List<ObstacleSetting> Obstacles = new List<ObstacleSetting>();

	/// <summary>
	/// The obstacle settings as Obstacle.ApplyObstacleSettings takes them (the name is kept,
	/// which Obstacle.DifficultySetting cannot read from XML itself).
	/// </summary>
	[XmlIgnore]
	public List<Obstacle.DifficultySetting> ObstacleSettings
	{
		get
		{
			List<Obstacle.DifficultySetting> settings = new List<Obstacle.DifficultySetting>();
			foreach (ObstacleSetting obstacle in Obstacles)
			{
				settings.Add(new Obstacle.DifficultySetting(obstacle.Name, obstacle.Weight, obstacle.MinRecurringSegment, obstacle.MaxRecurringSegment));
			}
			return settings;
		}
	}
}
