using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ZScratchPlayer
{
	[Fact]
	public void Flows()
	{
		var m = typeof(PlayerSideTests).GetMethod("NewPlayer", BindingFlags.NonPublic | BindingFlags.Static);
		Player player = (Player)m.Invoke(null, null);
		PlayerCharacter ch = player.Characters[0];
		ch.boostFireObj = new GameObject("fire"); ch.boostFireObj.AddComponent<MeshRenderer>();
		ch.magnetParticleScript = new GameObject("magnet").AddComponent<ParticleAtrractor>();
		ch.magnetParticleScript.p = new GameObject("p").transform;
		new GameObject("Shadow").AddComponent<Shadow>();
		new GameObject("Enemies").AddComponent<EnemiesHandlerScript>();
		new GameObject("BonusMeter").AddComponent<BonusMeter>();
		PowerUpsManager pm = PowerUpsManager.Instance;
		pm.PickedPowerUp(PowerUpTypes.TurboRun, 4f);
		Assert.True(pm.IsBoostActivated);
		Assert.Equal(50f, GameManager.Instance.PlayerController.Speed);
		EngineHost.RunSeconds(2f);
		Assert.True(pm.boostWarningActivated);
		Assert.Equal(25f, GameManager.Instance.PlayerController.wantedSpeed);
		EngineHost.RunSeconds(2.1f);
		Assert.False(pm.IsBoostActivated);
		Assert.False(pm.boostWarningActivated);
		Assert.Equal(0, pm.powerUpWarningRC);
		pm.PickedPowerUp(PowerUpTypes.Invisibility, 4f);
		EngineHost.RunSeconds(2f);
		Assert.True(pm.BlinkFillGaps);
		Assert.Equal(1, pm.powerUpWarningRC);
		EngineHost.RunSeconds(2.1f);
		Assert.False(pm.BlinkFillGaps);
		Assert.False(pm.IsInvisibilityActivated);
		Assert.Equal(0, pm.powerUpWarningRC);
		pm.WillMagnetDoubleCoinValue = true;
		pm.PickedPowerUp(PowerUpTypes.CoinMagnet, 3f);
		Assert.True(ch.magnetParticleScript.p.gameObject.active);
		EngineHost.RunSeconds(3.1f);
		Assert.False(pm.WillMagnetDoubleCoinValue);
		Assert.False(ch.magnetParticleScript.p.gameObject.active);
		Assert.True(EngineHost.ExceptionCount == 0, "" + EngineHost.LastException);
		System.Console.WriteLine("color " + PowerUpEffectManager.instance.PlayerCurrentBodyColor.r);
	}
}
