using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The jobs of a run, played through the scene the example builds: steering, jumps and slides, the wall run,
// tripping, the boomerang and the vases, coins, score and milestones, the power-ups, the consumables and the deaths.
// Each class starts with the job's path and goes on with the rules it rests on. Upgrades and consumables owned are
// put in the save before boot. Where a job needs a piece of track the easy level does not lay (wall runs, gaps) or
// lays at random, the village's weights are set so that only that segment follows; power-ups come from the
// spawner's own list and coins are copies of the track's, placed in front of the runner.
[Collection("Engine")]
public abstract class RunJobTest : SceneTest
{
	protected static string State { get { return GameManager.Instance.currentState.Name; } }
	protected static PowerUpsManager PowerUps { get { return PowerUpsManager.Instance; } }
	protected static HUDMenuScript Hud { get { return MenuManager.Instance.hudRef; } }
	protected static AchievementsData Counters { get { return GameManager.Instance.DataForAchievementsProgress; } }

	/// <summary>The runner's offset to the right of the centre line of its path.</summary>
	protected static float Lane()
	{
		return Vector3.Dot(Controller.transform.position - Controller.GetSegmentCenter(), Controller.transform.right);
	}

	protected static T Find<T>(Predicate<T> match) where T : UnityEngine.Object
	{
		return (T)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(T)), o => match((T)o));
	}

	/// <summary>
	/// What the coins picked so far (and the power-ups) scored: the score less the distance's part. The score is summed
	/// at the start of a step, so a step is run first; the distance of that step is still in (up to 6 points).
	/// </summary>
	protected static int CoinScore(out int coins)
	{
		coins = GameManager.Instance.CoinsCollected;
		EngineHost.Frame();
		return GameManager.Instance.LevelScore - (int)Controller.LevelDistanceScore;
	}

	protected static bool LeaveAll(Obstacle obstacle) { return true; }

	/// <summary>A run started, up to the moment the run-start camera hands the input to the player.</summary>
	protected void Begin()
	{
		StartRun();
		Assert.True(Play(() => Controller.IsPlayerInputEnabled, 3f));
	}

	/// <summary>From now on only this segment of the village is laid (once the segments laid already are passed).</summary>
	protected static void Lay(string name)
	{
		foreach (Segment segment in SegmentsGenerator.Instance.SegmentCategories[0].Segments)
			segment.SpawningWeight = segment.name == name ? 1 : 0;
	}

	protected static bool On(string segment)
	{
		return SegmentsGenerator.Instance.CurrentSegment.name == segment + "(Clone)";
	}

	/// <summary>The spawner's power-up of type T, placed on the runner's lane the given distance ahead.</summary>
	protected static T Put<T>(float ahead) where T : PowerUp
	{
		Transform runner = Controller.transform;
		InteractiveItem item = Array.Find(SegmentsGenerator.Instance.itemSpawner.ListOfItems, i => i is T);
		return ((GameObject)UnityEngine.Object.Instantiate(item.gameObject, runner.position + runner.forward * ahead + Vector3.up, runner.rotation)).GetComponent<T>();
	}

	/// <summary>A copy of a coin of the track, placed to the side of the runner's lane and ahead.</summary>
	protected static Coin CoinAt(float side, float ahead)
	{
		Transform runner = Controller.transform;
		Coin coin = (Coin)UnityEngine.Object.FindObjectOfType(typeof(Coin));
		return ((GameObject)UnityEngine.Object.Instantiate(coin.gameObject, runner.position + runner.right * side + runner.forward * ahead + Vector3.up, runner.rotation)).GetComponent<Coin>();
	}

	/// <summary>Coins put in the runner's way, one a step (each picked up in its step), until it has picked up this many more.</summary>
	protected void Feed(int coins)
	{
		int target = GameManager.Instance.CoinsCollected + coins;
		while (GameManager.Instance.CoinsCollected < target)
		{
			CoinAt(0f, 0.3f);
			Play(Never, EngineHost.Step);
		}
	}

	/// <summary>The save holds the power-up at this upgrade level.</summary>
	protected static void Upgraded(PowerUpTypes type, int level)
	{
		PlayerPrefs.SetInt("powerUps" + (int)type + "PurchasedCount", level);
	}

	/// <summary>The save holds this many of the consumable.</summary>
	protected static void Owned(UtilitiesTypes type, int count)
	{
		PlayerPrefs.SetInt("utiltitesData" + (int)type + "PurchasedCount", count);
	}

	protected static void NoErrors()
	{
		Assert.True(EngineHost.ExceptionCount == 0, "" + EngineHost.LastException);
	}
}

[Collection("Engine")]
public class SteeringTests : RunJobTest
{
	[Fact]
	public void TiltChangesTheLaneASwipeTurnsAtTheCornerAndAMissedCornerIsAFall()
	{
		Begin();
		// The tilt, five times over and rounded to a tenth, picks a point between the lanes; past 0.2 it is the outer lane.
		Do("tilt 0.5");
		Play(Never, 1f, false);
		Assert.Equal(GameScene.PathWidth, Lane(), 1);
		Do("tilt -0.06");
		Play(Never, 1.2f, false);
		Assert.Equal(-0.3f * GameScene.PathWidth, Lane(), 1);

		// Swiped as the window opens, the turn is made at the corner's centre, and the runner keeps its lane.
		Assert.True(Play(() => Controller.allowTurnInput, 15f, false));
		Segment corner = SegmentsGenerator.Instance.CurrentSegment;
		Vector3 facing = Controller.transform.forward;
		Do(corner.turnDirection == Segment.TurnDirections.Left ? "swipe left" : "swipe right");
		Assert.True(Play(() => Vector3.Dot(facing, Controller.transform.forward) < 0.1f, 2f, false));
		Assert.Equal(corner.turnDirection == Segment.TurnDirections.Left ? 1f : -1f, Vector3.Cross(Controller.transform.forward, facing).y, 3);
		Assert.Equal(0.3f * GameScene.PathWidth, Mathf.Abs(Vector3.Dot(Controller.transform.position - corner.Pivot.position, facing)), 1);
		Play(Never, 0.5f, false);
		Assert.Equal(-0.3f * GameScene.PathWidth, Lane(), 1);
		Do("tilt 0");

		// No swipe at the next corner: the runner goes over the edge.
		Assert.True(Play(() => Controller.allowTurnInput, 15f, false));
		Assert.True(Play(() => Pose == "Falling", 3f, false));
		Assert.True(Play(() => State == "gameEnd", 5f, false));
		Assert.Contains("Death_Manner:Falling", GameManager.Instance.AnalyticsConsole);
		NoErrors();
	}

	[Fact]
	public void AOneWayCornerTakesNoSwipeTheOtherWay()
	{
		Begin();
		Assert.True(Play(() => Controller.allowTurnInput && SegmentsGenerator.Instance.CurrentSegment.turnDirection != Segment.TurnDirections.LeftOrRight, 20f));
		Vector3 facing = Controller.transform.forward;
		Do(SegmentsGenerator.Instance.CurrentSegment.turnDirection == Segment.TurnDirections.Left ? "swipe right" : "swipe left");
		// The corner takes the first swipe only: one the right way after it comes too late.
		Play(Never, 0.1f, false);
		Do(SegmentsGenerator.Instance.CurrentSegment.turnDirection == Segment.TurnDirections.Left ? "swipe left" : "swipe right");
		Assert.True(Play(() => Pose == "Falling", 3f, false));
		Assert.True(Vector3.Dot(facing, Controller.transform.forward) > 0.999f);
	}
}

[Collection("Engine")]
public class FriendsMarkerTests : RunJobTest
{
	[Fact]
	public void TheMarkerShowsAheadOfTheNextFriendAndPassingNamesThem()
	{
		PlayerPrefs.SetInt("TEST_FRIENDMARKER_DISTANCE", 70);
		StartRun();
		Assert.True(Play(() => GameObject.Find("FriendMarker(Clone)") != null, 10f));
		Assert.InRange(Controller.DistanceTravelled, 20f, 21f);
		Assert.Equal(50f, Vector3.Distance(GameObject.Find("FriendMarker(Clone)").transform.position, Controller.PlayerCenterPos), 0);
		UILabel title = Hud.HighScoreObject.GetComponent<UILabel>();
		Assert.True(Play(() => title.text == "You passed\nSizzleFriend!", 10f));
		Assert.InRange(Controller.DistanceTravelled, 70f, 71f);
		NoErrors();
	}
}

[Collection("Engine")]
public class JumpAndSlideTests : RunJobTest
{
	[Fact]
	public void ASwipeUpJumpsTheFenceAndASwipeDownInTheAirSlidesOnLanding()
	{
		Begin();
		Obstacle fence = null;
		Assert.True(Play(() => (fence = Find<Obstacle>(
			o => o.mainActionForDeathAnimation == Obstacle.ObstacleAvoidanceActions.Jump && Ahead(o) > 0f && Ahead(o) < 6f)) != null, 15f, true, LeaveAll));
		Do("swipe up");
		Assert.Equal("Jumping", Pose);
		Play(Never, 0.35f, false, LeaveAll);
		Do("swipe down");
		Assert.Equal(Player.QueuedInputType.Slide, GameManager.Instance.Player.queuedInput);
		Assert.True(Play(() => Pose != "Jumping", 1.5f, false, LeaveAll));
		Assert.Equal("Sliding", Pose);
		Assert.True(Ahead(fence) < 0f);
		Assert.Equal(1, Counters.NumberOfJumps);
		Assert.Equal("playingGame", State);
	}

	[Fact]
	public void InputInTheAirIsKeptOnlyFromAMomentAfterTheTakeOffAndTheSpaceKeyKeepsAJump()
	{
		Begin();
		Do("swipe up");
		Play(Never, 0.1f, false);
		Do("swipe down");
		Assert.True(Play(() => Pose != "Jumping", 1.5f, false));
		Assert.Equal("Running", Pose);

		Do("swipe up");
		Play(Never, 0.35f, false);
		Do("key space down");
		Play(Never, 0.1f, false);
		Do("key space up");
		Assert.True(GameManager.Instance.Player.jumpQueued);
		// On landing the runner is off again at once, never running in between.
		Assert.True(Play(() => Pose != "Jumping" || Counters.NumberOfJumps == 3, 1.5f, false));
		Assert.Equal("Jumping", Pose);
	}
}

[Collection("Engine")]
public class WallRunTests : RunJobTest
{
	[Fact]
	public void ASwipeTowardTheWallInItsZoneRunsOnTheWallPastTheBlock()
	{
		Begin();
		Lay("WallRun");
		Assert.True(Play(() => On("WallRun") && Ahead(SegmentsGenerator.Instance.CurrentSegment) < -5f, 15f, true,
			o => o.mainActionForDeathAnimation == Obstacle.ObstacleAvoidanceActions.RunOnWall));
		Do("swipe right");
		Assert.True(Play(() => !Grounded(), 0.1f, false, LeaveAll));
		Do("swipe right");   // off the ground on the way up the wall, a swipe more starts no second wall run
		Assert.True(Play(() => Pose == "RunningOnWall", 0.5f, false, LeaveAll));
		Assert.True(Controller.transform.position.y > 1f);
		Obstacle block = SegmentsGenerator.Instance.CurrentSegment.GetComponentInChildren<Obstacle>();
		Assert.True(Play(() => Pose == "Running", 2f, false, LeaveAll));
		Assert.True(Ahead(block) < 0f);
		Assert.False(Play(() => Pose != "Running", 0.5f, false, LeaveAll));
		Assert.Equal("playingGame", State);
		NoErrors();
	}
}

[Collection("Engine")]
public class TripTests : RunJobTest
{
	/// <summary>Swipes to the side on a straight stretch, as soon as a trip can be made, until the count is reached.</summary>
	bool TripUntil(Func<bool> done, float seconds)
	{
		return Play(() =>
		{
			if (!done() && Pose == "Running" && Grounded() && Controller.IsTrippingEnable && On("Straight") && Ahead(SegmentsGenerator.Instance.CurrentSegment) < -3f)
				Do("swipe left");
			return done();
		}, seconds);
	}

	[Fact]
	public void TheThirdTripInARowIsTheTripDeath()
	{
		Begin();
		Lay("Straight");
		Assert.True(TripUntil(() => TripHandlerScript.Instance.TripCount == 1, 12f));
		Assert.True(Lane() < -GameScene.PathWidth);
		Assert.True(TripUntil(() => TripHandlerScript.Instance.TripCount == 2, 3f));
		Assert.True(TripUntil(() => Pose == "TrippingToDeath", 3f));
		Assert.Contains("Death_Manner:TripDeath", GameManager.Instance.AnalyticsConsole);
		Assert.Equal(2, Counters.NumberOfTripsWithoutDying);
		Assert.True(Play(() => State == "gameEnd", 5f));
	}

	[Fact]
	public void TripsAreForgottenFiveSecondsAfterTheLast()
	{
		Begin();
		Lay("Straight");
		Assert.True(TripUntil(() => TripHandlerScript.Instance.TripCount == 2, 15f));
		Play(Never, 5.1f);
		Assert.Equal(0, TripHandlerScript.Instance.TripCount);
		Assert.True(TripUntil(() => TripHandlerScript.Instance.TripCount == 2, 3f));
		Assert.Equal("Running", Pose);
	}
}

[Collection("Engine")]
public class VaseTests : RunJobTest
{
	BreakableObstacle VaseAhead()
	{
		return Find<BreakableObstacle>(v => !v.IsBroken && Ahead(v) > 5f && Ahead(v) < 25f && Mathf.Abs(Vector3.Dot(v.transform.position - Controller.transform.position, Controller.transform.right)) < 1f);
	}

	[Fact]
	public void ATapThrowsTheBoomerangThatBreaksTheVaseAhead()
	{
		Begin();
		Lay("BreakableObstacle");
		BreakableObstacle vase = null;
		Assert.True(Play(() => (vase = VaseAhead()) != null, 15f, true, o => o is BreakableObstacle));
		Do("tap 1");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(Shuriken)));
		Assert.True(Play(() => vase.IsBroken, 1.5f, false, LeaveAll));
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(Shuriken)));
		Assert.Equal(1, PlayerPrefs.GetInt("BrokenVaseCount"));
		Assert.Equal(1, Counters.NumberOfVaseBreak);
		Play(() => Ahead(vase) < -2f, 2f, false, LeaveAll);
		Assert.Equal(0, TripHandlerScript.Instance.TripCount);
	}

	[Fact]
	public void RunningIntoAVaseBreaksItAndTrips()
	{
		Begin();
		Lay("BreakableObstacle");
		BreakableObstacle vase = null;
		Assert.True(Play(() => (vase = VaseAhead()) != null, 15f, true, o => o is BreakableObstacle));
		Assert.True(Play(() => vase.IsBroken, 2f, false, LeaveAll));
		Assert.Equal(1, TripHandlerScript.Instance.TripCount);
		Assert.Equal(1, Counters.NumberOfCrashInBreakableObstacleWithoutDying);
		Assert.Equal(0, PlayerPrefs.GetInt("BrokenVaseCount"));
		Assert.Equal("playingGame", State);
	}
}

[Collection("Engine")]
public class CoinTests : RunJobTest
{
	[Fact]
	public void CoinsShowOnTheHudAndAreBankedOnlyAtTheEnd()
	{
		PlayerPrefs.SetInt("totalCoins", 100);
		Begin();
		Assert.True(Play(() => Value("runCoins") >= 10, 15f));
		int coins = Value("runCoins");
		Assert.Equal(coins.ToString(), Hud.coinsCount.label.text);
		Assert.Equal(coins % 50 / 50f, Hud.bonusMeter1.bar.value, 3);
		Assert.Equal(100, Value("bank"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalCoins"));
		RunUntilDeath();
		Assert.Equal(100 + Value("runCoins"), Value("bank"));
		Assert.Equal(100 + Value("runCoins"), PlayerPrefs.GetInt("totalCoins"));
	}

	[Fact]
	public void ACoinScoresTheMultiplierAndAFullMeterRaisesItByOne()
	{
		Begin();
		int coins, score = CoinScore(out coins);
		Assert.Equal(0, coins);
		Feed(20);
		Assert.Equal(GameManager.Instance.CoinsCollected / 50f, Hud.bonusMeter1.bar.value, 3);
		Assert.Equal("0", Hud.thisRunMultiplier.label.text);
		Assert.InRange(CoinScore(out coins) - score - 10 * coins, -1, 1);
		Feed(60 - coins);
		Assert.Equal(1, BonusMeter.Instance.MeterFillStreak);
		Assert.Equal(11, GameManager.Instance.GetMutiplier());
		Assert.Equal((GameManager.Instance.CoinsCollected - 50) / 50f, Hud.bonusMeter1.bar.value, 3);
		Assert.Equal(0.25f, Hud.bonusMeter2.bar.value, 3);
		Assert.Equal("1", Hud.thisRunMultiplier.label.text);
		Assert.Equal("+1", Hud.multiplierGain.label.text);
		// The coin that fills the meter still counts 10.
		Assert.InRange(CoinScore(out coins) - score - (10 * 50 + 11 * (coins - 50)), -1, 1);
	}
}

[Collection("Engine")]
public class ScoreTests : RunJobTest
{
	[Fact]
	public void ScoreDistanceAndMultiplierShowOnTheHudWithTheMilestoneAt250mAndTheHighScore()
	{
		PlayerPrefs.SetInt("highScore", 1000);
		Begin();
		Assert.Equal("10x+", Hud.objectiveMultiplier.label.text);
		Assert.True(Play(() => Value("distance") >= 252, 15f));
		Assert.Equal(Value("score").ToString(), Hud.scoreCount.label.text);
		Assert.True(Value("score") > 10 * Value("distance"));
		Assert.Equal("250m", Hud.achivementsMsgLable.text);
		// Past the best score of the save, once in the run.
		Assert.Equal("*High Score*", Hud.HighScoreObject.GetComponent<UILabel>().text);
		Assert.True(DataManager.Instance.isHighScoreWasDone);
	}

	[Fact]
	public void MilestonesComeEvery250mUpTo1000mThenEvery500m()
	{
		Begin();
		var shown = new List<string>();
		foreach (int metres in new[] { 249, 499, 749, 999, 1249, 1499 })
		{
			Controller.DistanceTravelled = metres;
			Hud.achivementsMsgLable.text = "";
			Play(Never, 0.1f);
			shown.Add(Hud.achivementsMsgLable.text);
		}
		Assert.Equal(new[] { "250m", "500m", "750m", "1000m", "", "1500m" }, shown);
	}
}

[Collection("Engine")]
public class PowerUpTests : RunJobTest
{
	[Fact]
	public void TheMagnetPullsInCoinsBesideTheLaneForTwelveSeconds()
	{
		Begin();
		Coin beside = CoinAt(2.5f, 8f);
		Assert.True(Play(() => Ahead(beside) < -2f, 1f));
		Assert.True(beside != null);
		Put<CoinMagnet>(3f);
		Play(() => PowerUps.IsMagnetActivated, 0.5f);
		float start = Time.time;
		int coins = GameManager.Instance.CoinsCollected;
		beside = CoinAt(2.5f, 8f);
		Assert.True(Play(() => beside == null, 1.5f));
		Assert.True(GameManager.Instance.CoinsCollected > coins);
		Assert.True(Play(() => !PowerUps.IsMagnetActivated, 13f));
		Assert.Equal(12f, Time.time - start, 0);
	}

	[Fact]
	public void APauseHoldsThePowerUpsLoopAndTheEndOfTheCountdownPlaysItAgain()
	{
		Begin();
		Put<CoinMagnet>(3f);
		Assert.True(Play(() => PowerUps.IsMagnetActivated, 0.5f));
		Assert.True(Playing("VortexLoop"));
		Do("click HUDMenu PauseButtonClicked");
		Assert.False(Playing("VortexLoop"));
		Do("click PauseMenu ResumeClicked");
		Do("wait 3.5");
		Assert.False(GameManager.Instance.IsPaused());
		Assert.True(Playing("VortexLoop"));
		NoErrors();
	}

	[Fact]
	public void FromLevelThreeTheMagnetDoublesTheCoinsValue()
	{
		Upgraded(PowerUpTypes.CoinMagnet, 3);
		Begin();
		Put<CoinMagnet>(3f);
		Assert.True(Play(() => PowerUps.IsMagnetActivated, 0.5f));
		Assert.True(PowerUps.WillMagnetDoubleCoinValue);
		int coins = GameManager.Instance.CoinsCollected;
		Coin coin = CoinAt(0f, 3f);
		Assert.True(Play(() => coin == null, 1f));
		int added = GameManager.Instance.CoinsCollected - coins;
		Assert.True(added >= 2 && added % 2 == 0, "coins added: " + added);
	}

	[Fact]
	public void InvisibilityBridgesTheGapsAndPassesTheirHazardsForSixSeconds()
	{
		Begin();
		Lay("Gap");
		Assert.True(Play(() => On("Gap"), 15f));
		Put<Invisibility>(2f);
		Assert.True(Play(() => PowerUps.IsInvisibilityActivated, 0.5f, false, LeaveAll));
		float start = Time.time, lowest = 0f;
		Obstacle hazard = Find<Obstacle>(o => o.obstacleName == "Gap" && Ahead(o) > 0f);
		Assert.True(Play(() => { lowest = Mathf.Min(lowest, Controller.transform.position.y); return !PowerUps.IsInvisibilityActivated; }, 7f, false, LeaveAll));
		Assert.Equal(6f, Time.time - start, 0);
		Assert.True(Ahead(hazard) < 0f);
		Assert.True(lowest > -0.5f, "down to " + lowest);
		Assert.Equal("Running", Pose);
		// The gaps are open again.
		Assert.True(Play(() => State == "gameEnd", 5f, false, LeaveAll));
	}

	[Fact]
	public void TurboRunsFastAndTurnsByItselfForFiveSecondsThenSlowsDown()
	{
		Begin();
		Put<TurboRun>(3f);
		Assert.True(Play(() => PowerUps.IsBoostActivated, 0.5f, false, LeaveAll));
		float start = Time.time;
		Assert.Equal(40f, Controller.Speed);
		Assert.True(GameManager.Instance.RunInAutoMode);
		Vector3 facing = Controller.transform.forward;
		Assert.True(Play(() => PowerUps.boostWarningActivated, 5f, false, LeaveAll));
		Assert.Equal(2.5f, Time.time - start, 0);
		Assert.Equal(20f, Controller.wantedSpeed);
		Assert.True(Play(() => !PowerUps.IsBoostActivated, 3f, false, LeaveAll));
		Assert.Equal(5f, Time.time - start, 0);
		Assert.False(GameManager.Instance.RunInAutoMode);
		Assert.True(Controller.Speed <= 22f);
		Assert.True(Vector3.Dot(facing, Controller.transform.forward) < 0.5f, "no corner taken");
		Assert.Equal("playingGame", State);
		NoErrors();
	}

	[Fact]
	public void TheMegaCoinAddsFiftyCoinsAtOnce()
	{
		Begin();
		int coins, score = CoinScore(out coins);
		Put<MegaCoin>(3f);
		Assert.True(Play(() => GameManager.Instance.CoinsCollected >= 50, 0.5f));
		Assert.Equal(50, GameManager.Instance.CoinsCollected);
		Assert.Equal("50", Hud.coinsCount.label.text);
		// 50 coins at the multiplier of 10, then the power-up itself at the 11 that the full meter makes.
		Assert.InRange(CoinScore(out coins) - (score + 500 + 11), -2, 2);
		Assert.Equal(1, BonusMeter.Instance.MeterFillStreak);
	}
}

[Collection("Engine")]
public class ConsumableTests : RunJobTest
{
	[Fact]
	public void ADoubleTapSpendsTheWingsAndTheRunnerComesBackAfterAnObstacle()
	{
		Owned(UtilitiesTypes.SmokeAndMirrors, 1);
		Begin();
		Assert.True(Hud.wingsSprite.activeSelf);
		Do("tap 2");
		Assert.True(PowerUps.IsRessurectionActivated);
		Assert.Equal(0, PlayerPrefs.GetInt("utiltitesData0PurchasedCount"));
		Assert.False(Hud.wingsSprite.activeSelf);

		Assert.True(Play(() => GameManager.Instance.IsPaused(), 5f, true, LeaveAll));
		Obstacle killer = Find<Obstacle>(o => Mathf.Abs(Ahead(o)) < 2f);
		Assert.False(PowerUps.IsRessurectionActivated);
		Assert.True(Play(() => !GameManager.Instance.IsPaused(), 3.5f, true, LeaveAll));
		Assert.True(Ahead(killer) < 0f);
		Play(Never, 1f);
		Assert.Equal("Running", Pose);
		Assert.Equal("playingGame", State);
		Assert.Equal(1, Counters.NumberOfResurrectionUsed);
		NoErrors();
	}

	[Fact]
	public void ADoubleTapWithoutWingsDoesNothing()
	{
		Begin();
		Do("tap 2");
		Assert.False(PowerUps.IsRessurectionActivated);
	}

	[Fact]
	public void TheDashButtonSpendsADashAndBoostsForTenSeconds()
	{
		Owned(UtilitiesTypes.NinjaDash, 1);
		Owned(UtilitiesTypes.NinjaSprint, 2);
		Begin();
		Assert.True(Hud.boostSprite.activeSelf && Hud.megaBoostSprite.activeSelf);
		Do("click HUDMenu BoostClicked");
		Assert.True(PowerUps.IsBoostActivated);
		Assert.Equal(0, PlayerPrefs.GetInt("utiltitesData1PurchasedCount"));
		// One boost a run: both buttons go.
		Assert.False(Hud.boostSprite.activeSelf || Hud.megaBoostSprite.activeSelf);
		Assert.False(Play(() => !PowerUps.IsBoostActivated, 9.9f));
		Assert.True(Play(() => !PowerUps.IsBoostActivated, 0.2f));
		Assert.Equal("playingGame", State);
	}

	[Fact]
	public void TheSprintButtonSpendsASprintAndBoosts()
	{
		Owned(UtilitiesTypes.NinjaSprint, 2);
		Begin();
		Assert.False(Hud.boostSprite.activeSelf);
		Do("click HUDMenu MegaBoostClicked");
		Assert.True(PowerUps.IsBoostActivated);
		Assert.Equal(1, PlayerPrefs.GetInt("utiltitesData2PurchasedCount"));
		Assert.False(Hud.megaBoostSprite.activeSelf);
	}
}

[Collection("Engine")]
public class DeathTests : RunJobTest
{
	[Fact]
	public void ABeamNotSlidUnderIsTheNoSlideDeath()
	{
		Begin();
		Lay("SlideObstacle");
		bool noSlide = false;
		Assert.True(Play(() => { noSlide |= Pose == "NoSlideToDeath"; return State != "playingGame"; }, 20f, true,
			o => o.mainActionForDeathAnimation == Obstacle.ObstacleAvoidanceActions.Slide));
		Assert.True(noSlide);
		Assert.Contains("Death_Manner:Obstacle", GameManager.Instance.AnalyticsConsole);
		Assert.Equal("gameEnd", State);
	}

	[Fact]
	public void AGapNotJumpedIsAFallBelowTheTrack()
	{
		Begin();
		Lay("Gap");
		float ground = 0f;
		Assert.True(Play(() => { if (Grounded()) ground = Controller.transform.position.y; return Controller.transform.position.y < ground - 20f; }, 20f, true, o => o.obstacleName == "Gap"));
		Assert.True(Play(() => State == "gameEnd", 3f));
		Assert.False(GameManager.Instance.Player.Characters[0].gameObject.activeSelf);
	}

	[Fact]
	public void AResurrectionAfterAMissedCornerRespawnsAtTheCornerFacingTheNewWay()
	{
		Owned(UtilitiesTypes.SmokeAndMirrors, 1);
		Begin();
		Do("tap 2");
		Assert.True(Play(() => Controller.allowTurnInput, 15f, false));
		Segment corner = SegmentsGenerator.Instance.CurrentSegment;
		Assert.True(Play(() => GameManager.Instance.IsPaused(), 3f, false));
		Assert.True(Play(() => !GameManager.Instance.IsPaused(), 3.5f, false));
		Assert.Equal(corner.Pivot.position.x, Controller.transform.position.x, 1);
		Assert.Equal(corner.Pivot.position.z, Controller.transform.position.z, 1);
		Assert.True(Vector3.Dot(corner.NextSegmentPoints[0].forward, Controller.transform.forward) > 0.999f);
		Play(Never, 0.5f);
		Assert.Equal(0f, Vector3.Dot(Controller.transform.position - corner.Pivot.position, Controller.transform.right), 1);
		Play(Never, 1.5f);
		Assert.Equal("playingGame", State);
		Assert.Equal(0, DataManager.Instance.DeathCounter);
	}
}
