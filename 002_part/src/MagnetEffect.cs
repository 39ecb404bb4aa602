/*
 * Controls the player's magnet look. Turning on sets the effect's rim and body colours with rim
 * power 1 and shows the player's magnet particles. Turning off sets rim power 11, takes the next
 * body colour from the effect manager and hides the particles. canToggle is false, so the base
 * Update never calls ToggleEffectUpdate for this effect.
 */
using UnityEngine;

public class MagnetEffect : PowerUpEffect
{
    private Color rimColor;
    private Color bodyColor;

    public MagnetEffect(int weight)
    {
        willChangeBodyColor = true;
        canToggle = false;

        this.weight = weight;
        rimColor = new Color(167f / 255f, 1f, 204f / 255f, 1);
        bodyColor = new Color(106f/255f, 1f, 42f/255f, 1);
    }

    public override void TurnOnEffect()
    {
        base.TurnOnEffect();
        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1f);
        // Turning on and turning off both write the same material properties that the other
        // effects also write, so each leaves the shared player material in a known state.
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_Amount", 0f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", 1);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0);
        GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", bodyColor);
        GameManager.Instance.Player.MagnetParticlesScript.p.gameObject.SetActiveRecursively(true);
    }

    public override void TurnOffEffect()
    {
        base.TurnOffEffect();
        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_Amount", 0f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", 11f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0);
        GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", PowerUpEffectManager.instance.PlayerNextBodyColor);
        GameManager.Instance.Player.MagnetParticlesScript.p.gameObject.SetActiveRecursively(false);
    }
}
