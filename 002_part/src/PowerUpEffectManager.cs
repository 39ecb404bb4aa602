using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the looks of the power-ups on the player (one PowerUpEffect for each timed power-up).
/// The body colour is the one of the heaviest active effect that colours the body; white when
/// there is none.
/// </summary>
public class PowerUpEffectManager : MonoBehaviour
{
	public static PowerUpEffectManager instance;

	private Dictionary<PowerUpTypes, PowerUpEffect> effects = new Dictionary<PowerUpTypes, PowerUpEffect>();
	/// <summary>
	/// The same effects, lightest first.
	/// </summary>
	private List<PowerUpEffect> byWeight;
	private Color currentBodyColor = Color.white;

	/// <summary>
	/// The colour the body has now, before the change being made.
	/// </summary>
	public Color PlayerCurrentBodyColor
	{
		get { return currentBodyColor; }
	}

	/// <summary>
	/// The colour the body takes from the effects that are active now.
	/// </summary>
	public Color PlayerNextBodyColor
	{
		get
		{
			// Effects that keep their colour to themselves (alpha 0) leave the body to the next one.
			for (int i = byWeight.Count - 1; i >= 0; i--)
			{
				if (byWeight[i].IsActive && byWeight[i].ChangesBodyColor && byWeight[i].TargetBodyColor.a > 0f)
					return byWeight[i].TargetBodyColor;
			}
			return Color.white;
		}
	}

	void Awake()
	{
		instance = this;
		effects[PowerUpTypes.Ressurection] = new RessurectionEffect(1);
		effects[PowerUpTypes.CoinMagnet] = new MagnetEffect(2);
		effects[PowerUpTypes.TurboRun] = new TurboRunEffect(3);
		effects[PowerUpTypes.Invisibility] = new InvisibilityEffect(4);
		byWeight = new List<PowerUpEffect>(effects.Values);
		byWeight.Sort(new PowerEffectComparer());
	}

	void Update()
	{
		// Turned-off effects are still updated, so their fade back runs to its end; after that
		// they do nothing.
		foreach (PowerUpEffect effect in byWeight)
		{
			effect.Update();
		}
	}

	public void ActivatePowerUp(PowerUpTypes type)
	{
		PowerUpEffect effect;
		if (effects.TryGetValue(type, out effect))
		{
			effect.TurnOnEffect();
			currentBodyColor = PlayerNextBodyColor;
		}
	}

	public void DeactivatePowerUp(PowerUpTypes type)
	{
		PowerUpEffect effect;
		if (effects.TryGetValue(type, out effect) && effect.IsActive)
		{
			effect.TurnOffEffect();
			currentBodyColor = PlayerNextBodyColor;
		}
	}

	/// <summary>
	/// Starts or stops the warning blink of an active effect that can blink.
	/// </summary>
	public void TogglePowerUp(PowerUpTypes type)
	{
		PowerUpEffect effect;
		if (effects.TryGetValue(type, out effect) && effect.IsActive && effect.CanToggle)
		{
			effect.ToggleEffect = !effect.ToggleEffect;
		}
	}

	public void ClearAllEffects()
	{
		foreach (PowerUpEffect effect in byWeight)
		{
			if (effect.IsActive)
				effect.TurnOffEffect();
		}
		currentBodyColor = Color.white;
	}
}
