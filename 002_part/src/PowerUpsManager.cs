using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the timed power-ups of a run. Each one runs down on the game clock (not while paused),
/// warns for its last seconds and then ends; PowerUpEffectManager and PlayerController carry
/// out what each one does to the player.
/// </summary>
public class PowerUpsManager : MonoBehaviour
{
	public static PowerUpsManager Instance;

	/// <summary>
	/// The last seconds of a power-up, in which it warns that it is running out.
	/// </summary>
	public float warningTime = 2.5f;
	/// <summary>
	/// The run speed during TurboRun.
	/// </summary>
	public int turboSpeed = 50;

	public bool WillMagnetDoubleCoinValue;
	public bool BlinkFillGaps;
	public bool boostWarningActivated;
	/// <summary>
	/// The number of effects blinking their warning; PowerUpEffect keeps it.
	/// </summary>
	public int powerUpWarningRC;

	private Dictionary<PowerUpTypes, float> timeLeft = new Dictionary<PowerUpTypes, float>();
	private List<PowerUpTypes> warned = new List<PowerUpTypes>();
	private bool paused;

	public bool IsBoostActivated { get { return timeLeft.ContainsKey(PowerUpTypes.TurboRun); } }
	public bool IsInvisibilityActivated { get { return timeLeft.ContainsKey(PowerUpTypes.Invisibility); } }
	public bool IsMagnetActivated { get { return timeLeft.ContainsKey(PowerUpTypes.CoinMagnet); } }
	public bool IsRessurectionActivated { get { return timeLeft.ContainsKey(PowerUpTypes.Ressurection); } }

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (paused)
			return;

		foreach (PowerUpTypes type in new List<PowerUpTypes>(timeLeft.Keys))
		{
			float left = timeLeft[type] -= Time.deltaTime;
			if (left <= 0f)
			{
				CancelPickedPowerUp(type);
			}
			else if (left <= warningTime && !warned.Contains(type))
			{
				warned.Add(type);
				Warn(type);
			}
		}
	}

	/// <summary>
	/// Starts a power-up for the given seconds. Picking up one that is already running keeps the
	/// longer time; one that is already warning starts over.
	/// </summary>
	public void PickedPowerUp(PowerUpTypes type, float duration)
	{
		if (warned.Contains(type))
		{
			CancelPickedPowerUp(type);
		}
		if (timeLeft.ContainsKey(type))
		{
			timeLeft[type] = Mathf.Max(timeLeft[type], duration);
			return;
		}
		timeLeft[type] = duration;

		switch (type)
		{
			case PowerUpTypes.TurboRun:
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.GetTurbo);
				// ActivateTurboSpeed also turns the effect on and starts the fire loop. The run goes
				// on by itself (auto-run) until GameManager.DisableAutoRun at the end.
				GameManager.Instance.PlayerController.ActivateTurboSpeed(turboSpeed);
				GameManager.Instance.RunInAutoMode = true;
				GameManager.Instance.PlayerController.OnBoostStarted();
				return;
			case PowerUpTypes.CoinMagnet:
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.VortexGet);
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.VortexLoop, true);
				break;
			case PowerUpTypes.Invisibility:
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ShadowGet);
				SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ShadowLoop, true);
				break;
		}
		PowerUpEffectManager.instance.ActivatePowerUp(type);
	}

	private void Warn(PowerUpTypes type)
	{
		switch (type)
		{
			case PowerUpTypes.TurboRun:
				boostWarningActivated = true;
				GameManager.Instance.PlayerController.OnBoostWarningStarted();
				// Slows down to half the boost, blinks the effect and tells the segments.
				GameManager.Instance.PlayerController.SendMessage("TurboSpeedWarningSpeed", turboSpeed);
				break;
			case PowerUpTypes.Invisibility:
				GameManager.Instance.PlayerController.InvisibilityWarning();
				GameManager.Instance.Player.WarningPowerUp();
				break;
			default:
				PowerUpEffectManager.instance.TogglePowerUp(type);
				break;
		}
	}

	/// <summary>
	/// Ends a power-up now.
	/// </summary>
	public void CancelPickedPowerUp(PowerUpTypes type)
	{
		if (!timeLeft.Remove(type))
			return;
		warned.Remove(type);
		PowerUpEffectManager.instance.DeactivatePowerUp(type);

		switch (type)
		{
			case PowerUpTypes.TurboRun:
				boostWarningActivated = false;
				GameManager.Instance.PlayerController.DeactivateTurboSpeed(turboSpeed);
				GameManager.Instance.PlayerController.OnBoostEnded();
				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.FireSpeedLoop);
				GameManager.Instance.SendMessage("DisableAutoRun");
				break;
			case PowerUpTypes.Invisibility:
				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.ShadowLoop);
				GameManager.Instance.SendMessageToPlayer("DeactivateInvisibility", SendMessageOptions.DontRequireReceiver);
				// Its warning made the gaps blink (PlayerController.InvisibilityWarning), unless a boost did.
				if (!IsBoostActivated)
					SegmentsGenerator.Instance.BroadcastMessage("TurboRunDeactivate", SendMessageOptions.DontRequireReceiver);
				break;
			case PowerUpTypes.CoinMagnet:
				SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.VortexLoop);
				WillMagnetDoubleCoinValue = false;
				break;
		}
	}

	public void ClearAll()
	{
		foreach (PowerUpTypes type in new List<PowerUpTypes>(timeLeft.Keys))
		{
			CancelPickedPowerUp(type);
		}
	}

	public void Pause()
	{
		paused = true;
	}

	public void UnPause()
	{
		paused = false;
	}
}
