using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The player side: the player's state rules (no jump out of a slide, which lasts its clip).
[Collection("Engine")]
public class PlayerSideTests
{
	// A player on solid ground in a running game, with PlayerController switched off so that only
	// the Player moves between states.
	static Player NewPlayer()
	{
		EngineHost.Reset();
		new GameObject("StatsManager").AddComponent<StatsManager>();
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.enabled = false;
		new GameObject("SegmentsGenerator").AddComponent<SegmentsGenerator>().enabled = false;
		new GameObject("PowerUpsManager").AddComponent<PowerUpsManager>();
		new GameObject("PowerUpEffectManager").AddComponent<PowerUpEffectManager>();
		GameObject sounds = new GameObject("SoundsManager");   // no clips: every sound is dropped
		sounds.SetActive(false);
		SoundsManager soundsManager = sounds.AddComponent<SoundsManager>();
		soundsManager.numberOfAudioSources = 6;
		soundsManager.listOfSoundOptions = new List<SoundsManager.ListOfSoundOptions> { new SoundsManager.ListOfSoundOptions { soundsList = new List<SoundsManager.ListOfSounds>() } };
		sounds.SetActive(true);
		soundsManager.enabled = false;   // its Start and Update want the whole game
		new GameObject("ground").AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 100f);

		GameObject go = new GameObject("Player");
		go.tag = "Player";
		go.SetActive(false);
		go.transform.position = new Vector3(0f, 1.6f, 0f);
		CharacterController body = go.AddComponent<CharacterController>();
		Player player = go.AddComponent<Player>();
		PlayerCharacter character = new GameObject("character").AddComponent<PlayerCharacter>();
		character.transform.parent = go.transform;
		character.materialGO = character.gameObject;
		character.gameObject.AddComponent<MeshRenderer>();
		character.gameObject.AddComponent<Animation>().AddClip("slide", 0.8f);
		player.Characters = new PlayerCharacter[] { character };
		PlayerController controller = go.AddComponent<PlayerController>();
		controller.cameraTarget = new GameObject("PlayerCameraTarget").transform;
		go.SetActive(true);
		controller.enabled = false;
		body.Move(Vector3.down);

		gm.currentState = new State("playingGame");
		EngineHost.RunFrames(1);
		return player;
	}

	[Fact]
	public void NoJumpOutOfASlideAndTheSlideLastsItsClip()
	{
		Player player = NewPlayer();
		Assert.Equal("Running", player.currentState.Name);
		player.Slide();
		player.Jump(false);
		Assert.Equal("Sliding", player.currentState.Name);
		EngineHost.RunSeconds(0.7f);
		Assert.Equal("Sliding", player.currentState.Name);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal("Running", player.currentState.Name);

		player.Jump(false);
		Assert.Equal("Jumping", player.currentState.Name);
		Assert.Equal(1, GameManager.Instance.DataForAchievementsProgress.NumberOfJumps);
		Assert.True(GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide > 10f);   // 0.8 s at the start speed of 20
		Assert.True(EngineHost.ExceptionCount == 0, "" + EngineHost.LastException);
	}
}
