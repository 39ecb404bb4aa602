/*
 * Builds a small track by hand, without the game scene, and checks the segment generator and the
 * difficulty manager against it. Segments are bare objects whose exits are child transforms,
 * handed to a generator whose one category holds them. A tagged player object is moved by hand,
 * and a frame is run so the generator catches up. The difficulty test reads the settings embedded
 * in the game assembly and plants a GameManager singleton whose controller the levels then change.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The world side: the track laid ahead of the player and removed behind, the branch kept at a tee,
// and the difficulty levels that follow the distance and reach the obstacles and the player.
[Collection("Engine")]
public class WorldSideTests
{
	// A segment (prefab or scene object) with an exit per (x, z, yaw) triple.
	static T Piece<T>(string name, bool prefab, params float[] exits) where T : Segment
	{
		// A prefab is what the generator copies, hence the "(Clone)" names; the pagoda is a plain
		// scene object.
		GameObject go = prefab ? EngineHost.NewPrefab(name) : new GameObject(name);
		T segment = go.AddComponent<T>();
		// Each (x, z, yaw) triple becomes one exit; for (0, 10, 0) the next segment starts 10
		// ahead, facing the same way.
		for (int i = 0; i < exits.Length; i += 3)
		{
			Transform exit = new GameObject("exit").transform;
			exit.parent = go.transform;
			exit.localPosition = new Vector3(exits[i], 0, exits[i + 1]);
			exit.localRotation = Quaternion.Euler(0, exits[i + 2], 0);
			segment.NextSegmentPoints.Add(exit);
		}
		return segment;
	}

	static SegmentsGenerator Generator(params Segment[] segments)
	{
		SegmentsGenerator gen = new GameObject("SegmentsGenerator").AddComponent<SegmentsGenerator>();
		gen.pagodaStartSegment = Piece<Segment>("pagoda", false, 0, 10, 0);
		gen.SegmentCategories = new[] { new SegmentCategory { Name = "village", Segments = segments } };
		return gen;
	}

	static Transform Player()
	{
		GameObject player = new GameObject("player");
		player.tag = "Player";
		return player.transform;
	}

	static List<float> LaidZ(SegmentsGenerator gen)
	{
		return new List<Segment>(gen.GetComponentsInChildren<Segment>()).ConvertAll(s => Mathf.Round(s.transform.position.z));
	}

	[Fact]
	public void SegmentsAreLaidAheadAndRemovedBehind()
	{
		EngineHost.Reset();
		SegmentsGenerator gen = Generator(Piece<Segment>("straight", true, 0, 10, 0));
		Transform player = Player();

		Assert.Equal(Vector3.zero, gen.Init(SegmentsGenerator.GenerationModes.Random, 0));
		gen.StartSegmentGeneration();
		// Laying starts at the pagoda's exit at z 10, and each straight of length 10 adds 10.
		Assert.Equal(new List<float> { 10, 20, 30, 40, 50 }, LaidZ(gen));

		player.position = new Vector3(0, 0, 25);
		// At z 25 the runner is on the segment that starts at 20, and this frame lays two more, at
		// 60 and 70.
		EngineHost.RunFrames(1);
		Assert.Equal(20f, gen.CurrentSegment.transform.position.z, 3);
		Assert.Equal(new List<float> { 10, 20, 30, 40, 50, 60, 70 }, LaidZ(gen));
		Assert.True(gen.pagodaStartSegment != null);

		InteractiveItem item = EngineHost.NewPrefab("item").AddComponent<InteractiveItem>();
		item.itemHeight = 1;
		Assert.True(gen.GenerateItemsAtLeaves(item)); // on the newest segment only, once
		Assert.False(gen.GenerateItemsAtLeaves(item));
		// The item sits 1 above the track, midway along the newest segment, which starts at 70 and
		// exits at 80.
		Assert.Equal(new Vector3(0, 1, 75), ((InteractiveItem)Object.FindObjectOfType(typeof(InteractiveItem))).transform.position);

		gen.Reset();
		// Destroyed objects go at the end of a frame, so one frame runs before the count.
		EngineHost.RunFrames(1);
		Assert.Empty(LaidZ(gen));
	}

	[Fact]
	public void OnlyTheChosenBranchOfATeeIsKept()
	{
		EngineHost.Reset();
		SegmentsGenerator gen = Generator(Piece<Segment>("tee", true, -2, 5, -90, 2, 5, 90), Piece<Segment>("straight", true, 0, 10, 0));
		Transform player = Player();
		gen.Init(SegmentsGenerator.GenerationModes.Sequential, 0);
		gen.StartSegmentGeneration();

		// z 13 is 3 into the tee, which starts at the pagoda's exit at z 10.
		player.position = new Vector3(0, 0, 13);
		EngineHost.RunFrames(1);
		Segment tee = gen.CurrentSegment;
		Assert.Equal("tee(Clone)", tee.name);
		List<SegmentNode> branches = new List<SegmentNode>(tee.SegmentNode.Children);
		Assert.Equal(new[] { "straight(Clone)", "straight(Clone)" }, branches.ConvertAll(b => b.GetData().name));
		Assert.Empty(branches[0].Children); // the lesson's segments are laid once, in order

		gen.ChoosePath(1);
		EngineHost.RunFrames(1);
		// The dropped branch's segment is destroyed, so Unity's null check on it holds.
		Assert.True(branches[0].GetData() == null);
		Assert.Equal(new[] { branches[1] }, tee.SegmentNode.Children);

		// The kept branch starts at the tee's right exit, world (2, 15), heading along +x, so x 5
		// is 3 into it.
		player.position = new Vector3(5, 0, 15);
		EngineHost.RunFrames(1);
		Assert.Same(branches[1].GetData(), gen.CurrentSegment);
	}

	[Fact]
	public void LevelsFollowTheDistanceAndReachObstaclesAndPlayer()
	{
		EngineHost.Reset();
		Segment jump = Piece<Segment>("jump", true, 0, 10, 0);
		RecurringSegment wall = Piece<RecurringSegment>("wall", true, 0, 10, 0);
		// The obstacle is a child of its segment, where the level's weights reach it; this one is
		// kept so its weight can be read.
		Obstacle vase = AddObstacle(jump, "JumpObstacle");
		AddObstacle(wall, "WallRun");
		SegmentsGenerator gen = Generator(jump, wall);
		PlayerController pc = InactivePlayerController();
		pc.MaxSpeed = 30;
		DifficultyManager dm = new GameObject("DifficultyManager").AddComponent<DifficultyManager>();
		// The asserted numbers come from the settings embedded in the game assembly.
		dm.settingsXML = new TextAsset(ShippedSettings());

		dm.Init();
		Assert.Equal("Easy", dm.currentLevel.LevelName);
		Assert.Equal(4, jump.SpawningWeight);
		Assert.Equal(4, vase.SpawningWeight);
		Assert.Equal(0, wall.SpawningWeight);
		// The controller's earlier 30 has been overwritten by the easy level's 22.
		Assert.Equal(22f, pc.MaxSpeed);
		Assert.Equal(22f, pc.wantedSpeed);
		gen.Init(SegmentsGenerator.GenerationModes.Random, 0);
		// With the wall's weight at 0, every segment the random mode lays is the jump.
		Assert.All(gen.GetComponentsInChildren<Segment>(), s => Assert.Equal("jump(Clone)", s.name));

		dm.Update(499);
		Assert.Equal("Easy", dm.currentLevel.LevelName);
		// 499 is still the easy level; by 1600 the hard level gives the wall a weight and a max.
		dm.Update(1600);
		Assert.Equal("Hard", dm.currentLevel.LevelName);
		Assert.Equal(6, jump.SpawningWeight);
		Assert.Equal(2, wall.SpawningWeight);
		Assert.Equal(3, wall.max);
		Assert.Equal(30f, pc.MaxSpeed);
	}

	static Obstacle AddObstacle(Segment segment, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = segment.transform;
		Obstacle obstacle = go.AddComponent<Obstacle>();
		obstacle.obstacleName = name;
		return obstacle;
	}

	// A PlayerController that GameManager.Instance hands out, with no Awake run (both objects inactive).
	static PlayerController InactivePlayerController()
	{
		GameObject gmObject = new GameObject("GameManager");
		gmObject.SetActive(false);
		GameManager gm = gmObject.AddComponent<GameManager>();
		// Writing the private static field makes GameManager.Instance return this inactive object.
		typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, gm);
		GameObject player = new GameObject("player");
		player.SetActive(false);
		// The difficulty manager's speed changes land on this controller, as the asserts on
		// MaxSpeed show.
		gm.PlayerController = player.AddComponent<PlayerController>();
		return gm.PlayerController;
	}

	static string ShippedSettings()
	{
		Assembly game = typeof(DifficultyManager).Assembly;
		// Manifest resource names carry the namespace and folder path, so the match is on the end
		// of the name.
		foreach (string name in game.GetManifestResourceNames())
		{
			if (name.EndsWith("DifficultySettings.xml"))
				return new StreamReader(game.GetManifestResourceStream(name)).ReadToEnd();
		}
		// Null when no resource matches.
		return null;
	}
}
