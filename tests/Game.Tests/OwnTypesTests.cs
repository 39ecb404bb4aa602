using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

// The game's own types that other parts rest on: the state machine, the pickup hand-over of track
// items, the tree of laid segments and the difficulty levels read from XML.
[Collection("Engine")]
public class OwnTypesTests
{
	class Machine : StateImplementor { }

	class Probe : InteractiveItem
	{
		public GameObject picked;
		public int entered;
		protected override void OnPickup(GameObject player) { picked = player; }
		protected override void TriggerEntered(Collider other) { entered++; }
	}

	static GameObject Box(string name, string tag, bool trigger)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	[Fact]
	public void StateChangeRunsBeginAndUpdateAndHonoursRefusal()
	{
		EngineHost.Reset();
		Machine m = new GameObject("m").AddComponent<Machine>();
		var log = new List<string>();
		bool allowEnd = false;
		State a = new State("a"), b = new State("b");
		a.OnStateBegin = () => log.Add("a begin");
		a.Update = () => log.Add("a update");
		a.OnStateEnded = next => { log.Add("a asked for " + next.Name); return allowEnd; };
		b.OnStateBegin = () => log.Add("b begin");

		m.UpdateState(a);
		EngineHost.RunFrames(1);
		m.UpdateState(b);
		Assert.Same(a, m.currentState);
		allowEnd = true;
		m.UpdateState(b);
		Assert.Same(b, m.currentState);
		Assert.Same(a, m.prevState);
		Assert.Equal(new[] { "a begin", "a update", "a asked for b", "a asked for b", "b begin" }, log);
	}

	[Fact]
	public void TriggerContactHandsOnlyThePlayerToOnPickup()
	{
		EngineHost.Reset();
		Probe item = Box("coin", "Untagged", true).AddComponent<Probe>();
		GameObject player = Box("player", "Player", false);
		Box("other", "Untagged", false);
		EngineHost.RunFrames(2);
		Assert.Same(player, item.picked);
		Assert.Equal(2, item.entered);
	}

	[Fact]
	public void SegmentNodesFormATree()
	{
		EngineHost.Reset();
		Segment first = new GameObject("s1").AddComponent<Segment>();
		Segment left = new GameObject("s2").AddComponent<Segment>();
		Segment right = new GameObject("s3").AddComponent<Segment>();
		SegmentNode root = new SegmentNode(first, null);
		SegmentNode l = new SegmentNode(left, root);
		SegmentNode r = root.AddChild(new SegmentNode(right, null));
		root.AddChild(l);

		Assert.Null(root.Parent);
		Assert.Equal(new[] { l, r }, root.Children);
		Assert.Same(root, r.Parent);
		Assert.Same(right, r.GetData());
		Assert.Same(first, l.Parent.GetData());
	}

	[Fact]
	public void DifficultyLevelsReadFromXmlKeepObstacleNames()
	{
		string xml = "<ArrayOfDifficultyLevel><DifficultyLevel><LevelName>Easy</LevelName><StartDistance>500</StartDistance>"
			+ "<PlayerSettings><MaxSpeed>22</MaxSpeed></PlayerSettings><Obstacles><Obstacle Name=\"Vase\"><Weight>5</Weight>"
			+ "<MaxRecurringSegment>3</MaxRecurringSegment></Obstacle></Obstacles></DifficultyLevel></ArrayOfDifficultyLevel>";
		var levels = (List<DifficultyLevel>)new XmlSerializer(typeof(List<DifficultyLevel>)).Deserialize(new StringReader(xml));

		DifficultyLevel level = Assert.Single(levels);
		Assert.Equal("Easy", level.LevelName);
		Assert.Equal(500f, level.StartDistance);
		Assert.Equal(22f, level.playerSettings.MaxSpeed);
		Obstacle.DifficultySetting vase = Assert.Single(level.ObstacleSettings);
		Assert.Equal("Vase", vase.ObstacleName);
		Assert.Equal(new[] { 5, 1, 3 }, new[] { vase.Weight, vase.MinRecurringSegment, vase.MaxRecurringSegment });
	}
}
