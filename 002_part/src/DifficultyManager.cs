using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Moves the run through the difficulty levels as the distance grows. The levels are read from
/// XML (a DifficultySettings root holding DifficultyLevel elements, each starting at its
/// StartDistance); entering a level applies its player settings to the PlayerController and its
/// obstacle settings to the segment prefabs of the SegmentsGenerator's categories.
/// </summary>
public class DifficultyManager : MonoBehaviour
{
	public enum SettingsSourceType
	{
		Default,
		WebServer
	}

	public static DifficultyManager Instance;

	public TextAsset settingsXML;
	public SettingsSourceType currSource = SettingsSourceType.Default;
	public DifficultyLevel currentLevel;

	DifficultyLevel[] levels;
	int levelIndex;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Back to the first level; the shipped settings are read the first time.
	/// </summary>
	public void Init()
	{
		if (levels == null)
			LoadSettings(settingsXML.text, SettingsSourceType.Default);
		else
			SetLevel(0);
	}

	public void Update(float distance)
	{
		int next = levelIndex;
		while (levels != null && next + 1 < levels.Length && distance >= levels[next + 1].StartDistance)
			next++;
		if (next != levelIndex)
			SetLevel(next);
	}

	/// <summary>
	/// Replaces the levels with those of xml and starts again from the first level.
	/// </summary>
	public void LoadSettings(string xml, SettingsSourceType source)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(DifficultyLevel[]), new XmlRootAttribute("DifficultySettings"));
		levels = (DifficultyLevel[])serializer.Deserialize(new StringReader(xml));
		currSource = source;
		SetLevel(0);
	}

	void SetLevel(int index)
	{
		levelIndex = index;
		currentLevel = levels[index];
		Debug.Log("Difficulty level: " + currentLevel.LevelName);
		if (GameManager.Instance != null && GameManager.Instance.PlayerController != null)
			GameManager.Instance.PlayerController.ApplyPlayerSettings(currentLevel.playerSettings);
		if (SegmentsGenerator.Instance == null)
			return;
		List<Obstacle.DifficultySetting> settings = currentLevel.ObstacleSettings;
		foreach (SegmentCategory category in SegmentsGenerator.Instance.SegmentCategories)
		{
			foreach (Segment segment in category.Segments)
			{
				foreach (Obstacle obstacle in segment.GetComponentsInChildren<Obstacle>(true))
				{
					foreach (Obstacle.DifficultySetting setting in settings)
						obstacle.ApplyObstacleSettings(setting, segment);
				}
			}
		}
	}
}
