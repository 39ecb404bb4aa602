// The host's part: the track of the scene Unity would load. The segment prefabs (each 30 units long and 10 wide,
// the lanes 3 units apart), the start segment by the pagoda where the menu shows the player, the SegmentsGenerator
// with its category and its power-up spawner, and the TutorialManager with the lessons as categories of tutorial
// segments. A segment's origin is its entry, on the centre line; its exits are NextSegmentPoints. A turn has its
// Pivot (the corner centre, with the PivotTrigger zone around it), a turn trigger per side and a DeathTrigger past
// the corner, so that a missed turn runs into it. Obstacles, coins and power-ups are triggers; the floor is solid.
using System.Collections.Generic;
using UnityEngine;

static class WorldScene
{
	const float Length = 30f;
	const float Lane = GameScene.PathWidth;

	enum Shape { Straight, Left, Right, Tee }

	static GameObject coinPrefab;

	public static SegmentsGenerator Build()
	{
		GameObject env = Make.Root("EnvironmentManager");
		EnvironmentManager environment = env.AddComponent<EnvironmentManager>();
		environment.smallObjects = new[] { Prop("Lantern"), Prop("Crate"), Prop("Barrel") };
		environment.doubleObjects = new[] { Prop("House"), Prop("Tree") };
		Make.Live(env);

		coinPrefab = EngineHost.NewPrefab("Coin");
		MakeCoin(coinPrefab);

		GameObject go = Make.Root("SegmentsGenerator");
		SegmentsGenerator generator = go.AddComponent<SegmentsGenerator>();
		generator.pagodaStartSegment = Pagoda();
		generator.alternateStartSegment = Seg<Segment>("StartStraight", Shape.Straight, 0);
		generator.segmentCategories = new[] { new SegmentCategory { Name = "Village", trippingEnabled = true, Segments = Village() } };
		generator.itemSpawner = new Spawner { ListOfItems = PowerUps(), MinGenerationDistance = 120f, MaxGenerationDistance = 200f };
		Make.Live(go);

		GameObject tutorial = Make.Root("TutorialManager");
		tutorial.tag = "TutorialManager";
		TutorialManager manager = tutorial.AddComponent<TutorialManager>();
		manager.lessons = Lessons();
		manager.transitionCategory = new SegmentCategory[0];
		Make.Live(tutorial);
		return generator;
	}

	/// <summary>The start segment: the player stands in front of the pagoda while the menu shows.</summary>
	static Segment Pagoda()
	{
		GameObject go = Make.Root("PagodaStartSegment");
		Segment segment = go.AddComponent<Segment>();
		BoxCollider inside = go.AddComponent<BoxCollider>();
		inside.isTrigger = true;
		inside.center = new Vector3(0, 2, 20);
		inside.size = new Vector3(10, 4, 40);
		go.AddComponent<OnTriggerSendEventToObjectScript>();
		Make.Box(go, "Floor", new Vector3(0, -0.5f, 20), new Vector3(10, 1, 40), false);
		Make.Child(go, "Pagoda", new Vector3(0, 0, -6)).AddComponent<MeshRenderer>();
		segment.NextSegmentPoints.Add(Make.Child(go, "Exit", new Vector3(0, 0, 40)).transform);
		// The yard behind the pagoda, seen during the fly-in to the menu.
		GameObject yard = Make.Root("ExtendedSegment");
		Make.Box(yard, "Floor", new Vector3(0, -0.5f, -20), new Vector3(10, 1, 40), false);
		Make.Live(yard);
		return Make.Live(go).GetComponent<Segment>();
	}

	static Segment[] Village()
	{
		Segment straight = Seg<Segment>("Straight", Shape.Straight, 10);
		Coins(straight, 0, 4f, 8);
		Segment sides = Seg<Segment>("StraightSideCoins", Shape.Straight, 5);
		Coins(sides, -Lane, 4f, 5);
		Coins(sides, Lane, 16f, 5);
		Segment left = Seg<Segment>("LeftTurn", Shape.Left, 3);
		Coins(left, 0, 3f, 5);
		Segment right = Seg<Segment>("RightTurn", Shape.Right, 3);
		Coins(right, 0, 3f, 5);
		Segment tee = Seg<Segment>("TeeTurn", Shape.Tee, 2);
		Coins(tee, 0, 3f, 5);
		// The obstacle segments take their weights from the difficulty settings (by obstacle name).
		Segment jump = JumpBarrier(Seg<Segment>("JumpObstacle", Shape.Straight, 0));
		Coins(jump, 0, 3f, 4);
		Segment slide = SlideBar(Seg<Segment>("SlideObstacle", Shape.Straight, 0));
		Coins(slide, 0, 3f, 4);
		Segment vase = Vase(Seg<Segment>("BreakableObstacle", Shape.Straight, 0));
		Coins(vase, -Lane, 8f, 5);
		Segment gap = Seg<Segment>("Gap", Shape.Straight, 0, false);
		Make.Box(gap.gameObject, "FloorBefore", new Vector3(0, -0.5f, 6), new Vector3(10, 1, 12), false);
		Make.Box(gap.gameObject, "FloorAfter", new Vector3(0, -0.5f, 24), new Vector3(10, 1, 12), false);
		Hazard(gap, "Gap", Obstacle.ObstacleAvoidanceActions.Jump, new Vector3(0, -1.55f, 15), new Vector3(10, 3, 6)).deathType = Player.DeathType.FallInGap;
		// The bridge over the gap, open (a trigger, unseen) until an auto-run or invisibility makes it solid.
		Make.Box(gap.gameObject, "FillGap", new Vector3(0, -0.5f, 15), new Vector3(10, 1, 6), true).AddComponent<FillGap>();
		Segment wall = WallRun(Seg<RecurringSegment>("WallRun", Shape.Straight, 0), RunOnWallTrigger.WallSide.RightSide);
		return new[] { straight, sides, left, right, tee, jump, slide, vase, gap, wall };
	}

	/// <summary>The lessons, one category each, laid in order; the last one hands over to the normal run.</summary>
	static SegmentCategory[] Lessons()
	{
		return new[] {
			Lesson("Turns", Coins(T(TutorialSegment.LessonTypes.StartTurnLesson), 0, 4f, 6), T(TutorialSegment.LessonTypes.TurnLeft, Shape.Left),
				T(TutorialSegment.LessonTypes.TurnRight, Shape.Right), T(TutorialSegment.LessonTypes.EndTurnLesson)),
			Lesson("Jump", T(TutorialSegment.LessonTypes.StartJumpLesson), JumpBarrier(T(TutorialSegment.LessonTypes.Jump)),
				T(TutorialSegment.LessonTypes.EndJumpLesson)),
			Lesson("Slide", T(TutorialSegment.LessonTypes.StartSlideLesson), SlideBar(T(TutorialSegment.LessonTypes.Slide)),
				T(TutorialSegment.LessonTypes.EndSlideLesson)),
			Lesson("Tilt", Coins(T(TutorialSegment.LessonTypes.StartTiltLesson), Lane, 8f, 6), Coins(T(TutorialSegment.LessonTypes.EndTiltLesson), -Lane, 4f, 6)),
			Lesson("WallRun", T(TutorialSegment.LessonTypes.StartWallRunLesson),
				WallRun(T(TutorialSegment.LessonTypes.RightWallRun), RunOnWallTrigger.WallSide.RightSide), T(TutorialSegment.LessonTypes.EndWallRunLesson)),
			Lesson("BreakableObstacle", T(TutorialSegment.LessonTypes.StartBreakableObstacleLesson), Vase(T(TutorialSegment.LessonTypes.FatVaseObstacle)),
				T(TutorialSegment.LessonTypes.EndBreakableObstacleLesson)),
			Lesson("Final", T(TutorialSegment.LessonTypes.FinalWords), T(TutorialSegment.LessonTypes.TutorialEnd)),
		};
	}

	static SegmentCategory Lesson(string name, params Segment[] segments)
	{
		return new SegmentCategory { Name = name, trippingEnabled = false, Segments = segments };
	}

	/// <summary>A lesson segment: it shows its hint when the player crosses its entry.</summary>
	static TutorialSegment T(TutorialSegment.LessonTypes lesson, Shape shape = Shape.Straight)
	{
		TutorialSegment segment = Seg<TutorialSegment>("Tutorial" + lesson, shape, 0);
		segment.lessonType = lesson;
		BoxCollider entry = segment.gameObject.AddComponent<BoxCollider>();
		entry.isTrigger = true;
		entry.center = new Vector3(0, 2, 1.5f);
		entry.size = new Vector3(10, 4, 1);
		return segment;
	}

	/// <summary>A segment prefab of the given shape with its floor, exits and, for a turn, pivot and death trigger.</summary>
	static T Seg<T>(string name, Shape shape, int weight, bool floor = true) where T : Segment
	{
		GameObject go = EngineHost.NewPrefab(name);
		T segment = go.AddComponent<T>();
		segment.SpawningWeight = weight;
		if (floor)
			Make.Box(go, "Floor", new Vector3(0, -0.5f, Length / 2), new Vector3(10, 1, Length), false);
		if (shape == Shape.Straight)
		{
			segment.NextSegmentPoints.Add(Make.Child(go, "Exit", new Vector3(0, 0, Length)).transform);
			EnvironmentSpawner props = go.AddComponent<EnvironmentSpawner>();
			props.smallObjectPoints = new[] { Make.Child(go, "PropLeft", new Vector3(-7, 0, 8)).transform, Make.Child(go, "PropRight", new Vector3(7, 0, 22)).transform };
			props.doubleObjectPoints = new[] { Make.Child(go, "HouseLeft", new Vector3(-10, 0, 15), 90).transform, Make.Child(go, "HouseRight", new Vector3(10, 0, 15), -90).transform };
			return segment;
		}
		// The corner is the last 10 units; the turn window is centred on the corner's centre (where a runner who
		// missed it comes back) and opens 15 units before it.
		float corner = Length - 5f;
		GameObject pivot = Make.Child(go, "Pivot", new Vector3(0, 0, corner));
		BoxCollider window = pivot.AddComponent<BoxCollider>();
		window.isTrigger = true;
		window.center = new Vector3(0, 2, 0);
		window.size = new Vector3(10, 4, 30);
		pivot.AddComponent<PivotTrigger>();
		segment.Pivot = pivot.transform;
		segment.turnTriggers = new[] { Make.Child(go, "TurnTriggerLeft", new Vector3(-4, 0, corner)), Make.Child(go, "TurnTriggerRight", new Vector3(4, 0, corner)) };
		if (shape != Shape.Right)
			segment.NextSegmentPoints.Add(Make.Child(go, "ExitLeft", new Vector3(-5, 0, corner), -90).transform);
		if (shape != Shape.Left)
			segment.NextSegmentPoints.Add(Make.Child(go, "ExitRight", new Vector3(5, 0, corner), 90).transform);
		segment.turnDirection = shape == Shape.Left ? Segment.TurnDirections.Left : shape == Shape.Right ? Segment.TurnDirections.Right : Segment.TurnDirections.LeftOrRight;
		segment.segmentType = shape == Shape.Left ? Segment.SegmentTypes.LeftTurn : shape == Shape.Right ? Segment.SegmentTypes.RightTurn : Segment.SegmentTypes.TeeTurn;
		Make.Child(go, "Wall", new Vector3(0, 3, Length + 1)).AddComponent<MeshRenderer>();
		GameObject end = Make.Box(go, "DeathTrigger", new Vector3(0, 2, Length + 1), new Vector3(10, 4, 2), true, false);
		end.AddComponent<DeathTrigger>().deathType = Player.DeathType.FallAtTurn;
		return segment;
	}

	static Obstacle Hazard(Segment segment, string name, Obstacle.ObstacleAvoidanceActions action, Vector3 center, Vector3 size)
	{
		Obstacle obstacle = Make.Box(segment.gameObject, name, center, size, true).AddComponent<Obstacle>();
		obstacle.obstacleName = name;
		obstacle.mainActionForDeathAnimation = action;
		return obstacle;
	}

	/// <summary>A knee-high fence across the track, to be jumped.</summary>
	static Segment JumpBarrier(Segment segment)
	{
		Hazard(segment, "JumpObstacle", Obstacle.ObstacleAvoidanceActions.Jump, new Vector3(0, 0.5f, 20), new Vector3(10, 1, 1));
		return segment;
	}

	/// <summary>A beam across the track from 1.2 up, to be slid under.</summary>
	static Segment SlideBar(Segment segment)
	{
		Hazard(segment, "SlideObstacle", Obstacle.ObstacleAvoidanceActions.Slide, new Vector3(0, 3.1f, 20), new Vector3(10, 3.8f, 1));
		return segment;
	}

	/// <summary>A vase in the middle lane: a thrown boomerang breaks it, running into it trips.</summary>
	static Segment Vase(Segment segment)
	{
		GameObject go = Make.Child(segment.gameObject, "Vase", new Vector3(0, 0, 20));
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0, 0.75f, 0);
		box.size = new Vector3(2, 1.5f, 2);
		GameObject whole = Make.Child(go, "VaseMesh", Vector3.zero);
		whole.AddComponent<MeshRenderer>();
		GameObject shards = Make.Child(go, "VaseShards", Vector3.zero);
		shards.AddComponent<MeshRenderer>();
		BreakableObstacle vase = go.AddComponent<BreakableObstacle>();
		vase.obstacleName = "BreakableObstacle";
		vase.idleMesh = whole;
		vase.meshAnimation = Make.Anim(shards, "break", 1f);
		vase.rewardPrefab = coinPrefab;
		vase.rewardTransform = Make.Child(go, "Reward", new Vector3(0, 1, 2)).transform;
		GameObject arrow = Make.Child(go, "Arrow", new Vector3(0, 3, 0));
		arrow.AddComponent<MeshRenderer>();
		vase.arrow = arrow.AddComponent<BreakableObstacleArrow>();
		go.AddComponent<BreakableParticles>().Particles = Make.Prefab("VaseBreakParticles", typeof(MeshRenderer));
		return segment;
	}

	/// <summary>A block over most of the track beside a wall: swipe toward the wall in the zone before it to run past on the wall.</summary>
	static Segment WallRun(Segment segment, RunOnWallTrigger.WallSide side)
	{
		float x = side == RunOnWallTrigger.WallSide.RightSide ? 1f : -1f;
		GameObject go = segment.gameObject;
		RunOnWallTrigger zone = Make.Box(go, "RunOnWallTrigger", new Vector3(0, 2, 8), new Vector3(10, 4, 10), true, false).AddComponent<RunOnWallTrigger>();
		zone.wallSide = side;
		zone.runOnWallStartPoint = Make.Child(go, "RunOnWallStart", new Vector3(4 * x, 1.8f, 10)).transform;
		zone.runOnWallEndPoint = Make.Child(go, "RunOnWallEnd", new Vector3(4 * x, 1.8f, 26)).transform;
		Make.Child(go, "Wall", new Vector3(5.5f * x, 3, 15)).AddComponent<MeshRenderer>();
		Hazard(segment, "WallRun", Obstacle.ObstacleAvoidanceActions.RunOnWall, new Vector3(-x, 1, 20), new Vector3(8, 2, 4));
		EndRunOnWallTrigger end = Make.Box(go, "EndRunOnWallTrigger", new Vector3(0, 2, 27), new Vector3(10, 4, 2), true, false).AddComponent<EndRunOnWallTrigger>();
		end.runEndPoint = Make.Child(go, "RunOnWallLanding", new Vector3(0, 0, 29)).transform;
		return segment;
	}

	/// <summary>A row of coins in the lane at x, from z on, 2.5 units apart.</summary>
	static Segment Coins(Segment segment, float x, float z, int count)
	{
		GameObject row = Make.Child(segment.gameObject, "Coins", Vector3.zero);
		row.AddComponent<CoinSpawner>();
		for (int i = 0; i < count; i++)
			MakeCoin(Make.Child(row, "Coin", new Vector3(x, 1, z + 2.5f * i)));
		return segment;
	}

	static void MakeCoin(GameObject go)
	{
		go.layer = 14;
		go.AddComponent<MeshRenderer>();
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.6f;
		go.AddComponent<Coin>().deltaX = Lane;
	}

	static InteractiveItem[] PowerUps()
	{
		return new InteractiveItem[] { PowerUp<CoinMagnet>("CoinMagnet", 4), PowerUp<Invisibility>("Invisibility", 3),
			PowerUp<MegaCoin>("MegaCoin", 3), PowerUp<TurboRun>("TurboRun", 1) };
	}

	static T PowerUp<T>(string name, int weight) where T : PowerUp
	{
		GameObject go = EngineHost.NewPrefab(name);
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.8f;
		Make.Child(go, "Model", Vector3.zero).AddComponent<MeshRenderer>();
		T powerUp = go.AddComponent<T>();
		powerUp.SpawningWeight = weight;
		powerUp.itemHeight = 1f;
		return powerUp;
	}

	static GameObject Prop(string name)
	{
		return Make.Prefab(name, typeof(MeshRenderer));
	}
}
