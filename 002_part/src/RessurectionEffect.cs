/*
 * Controls the resurrection look. Turning on sets the material amount to 0.03, rim power to 1.5
 * and enables the inner colour. While the effect is active, Update pulses the rim colour's alpha
 * up and down between about 0.45 and 0.75. Turning off restores amount 0 and rim power 11, and
 * sets the rim colour from the manager's next body colour.
 */
using UnityEngine;

public class RessurectionEffect : PowerUpEffect
{
    private Color rimColor;
    private Color bodyColor;
    private float min;
    private float max;
    private float amount = 0;
    private float rimPower;
    private float alphaLerpVal = 0f;
    /// <summary>
    /// delta starts at 0, so the first active Update adds nothing, sees an alpha at or below min,
    /// and sets delta to 1.
    /// </summary>
    float delta;
    float speed;

    public RessurectionEffect(int weight)
    {
        this.weight = weight;
        willChangeBodyColor = true;
        canToggle = false;
        this.min = 0.45f;
        this.max = 0.75f;
        this.speed = 3;
    }

    public override void Update()
    {
        base.Update();
        
        if(isActive)
        {
            // At speed 3 the alpha moves 3 per second, for example 0.05 per frame at 60 fps, so
            // one sweep from 0.45 to 0.75 takes 0.1 s. The bounds are checked after the add, so
            // the alpha can pass a bound by one frame's step.
            alphaLerpVal += (Time.deltaTime * speed * delta);
            GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", new Color(1f, 1f, 1f, alphaLerpVal));
            if(alphaLerpVal <= min)
            {
                delta = 1;
            }

            if (alphaLerpVal >= max)
            {
                delta = -1;
            }
        }
    }

    public override void TurnOffEffect()
    {
        base.TurnOffEffect();
        // alphaLerpVal is not reset here, so the next activation resumes the pulse where it
        // stopped.
        amount = 0;
        rimPower = 11;
        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", PowerUpEffectManager.instance.PlayerNextBodyColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_Amount", amount);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", rimPower);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0);
    }

    public override void TurnOnEffect()
    {
        amount = 0.03f;
        rimPower = 1.5f;
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_Amount", amount);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", rimPower);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 1f);
        base.TurnOnEffect();
    }
}
