/*
 * Controls the player's invisibility look. TurnOnEffect starts a half-second fade of the
 * material's body colour and rim power from the current look (rim power 11) to the translucent
 * invisibility colour (rim power 1). TurnOffEffect starts the reverse fade. Update advances
 * whichever fade the state field names. The effect can toggle: setting ToggleEffect on makes
 * ToggleEffectStart fade to white, and then ToggleEffectUpdate starts the opposite fade each time
 * one finishes, so the player blinks until toggling ends.
 */
using UnityEngine;

public class InvisibilityEffect : PowerUpEffect
{
    private Color invisibilityColor;    
    private Color rimColor;
    private Color startColor;
    private Color targetColor;
    /// <summary>
    /// The current fade's start time is taken from realtimeSinceStartup, which Time.timeScale does
    /// not affect.
    /// </summary>
    private float startTime = 0;
    private float lerpValCal;
    private float startFloat = 11f;
    private float targetFloat = 1f;
    private float lerpInterval = 0.5f;


    public InvisibilityEffect(int weight)
    {
        this.weight = weight;
        invisibilityColor = new Color(0, 0, 0, 200f/255f);
        rimColor = new Color(166f / 255f, 19f / 255f, 230f / 255f, 1);
        // Exposed through TargetBodyColor as the body colour this effect requests.
        targetBodyColor = invisibilityColor;
        lerpInterval = 0.5f;
        willChangeBodyColor = true;
        
        state = PowerEffectState.None;

        canToggle = true;
    }


    /// <summary>
    /// Update treats the four fade states alike, and they differ only in which setup method chose
    /// them. None means no fade is running.
    /// </summary>
    enum PowerEffectState
    {
        LerpAfterActivated,
        LerpAfterDeactivated,
        LerpToToggleOn,
        LerpToToggleOff,
        None
    }

    PowerEffectState state;

    public override void TurnOnEffect()
    {
        startTime = Time.realtimeSinceStartup;
        // The fade starts from whatever body colour the manager reports now.
        startColor = PowerUpEffectManager.instance.PlayerCurrentBodyColor;
        targetColor = invisibilityColor;
        startFloat = 11;
        targetFloat = 1;
        isToggledOn = false;
        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0f);
        state = PowerEffectState.LerpAfterActivated;
        base.TurnOnEffect();
    }

    public override void TurnOffEffect()
    {
        base.TurnOffEffect();
        startTime = Time.realtimeSinceStartup;
        startColor = invisibilityColor;
        targetColor = PowerUpEffectManager.instance.PlayerNextBodyColor;
        startFloat = 1;
        targetFloat = 11;
        ToggleEffect = false;

        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        state = PowerEffectState.LerpAfterDeactivated;

        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1f);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0f);
        // Besides arming the fade back from the invisibility colour, this also writes the end
        // colour and rim power at once.
        GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", targetColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", targetFloat);
    }

    public override void Update()
    {
        switch (state)
        {
            case PowerEffectState.LerpAfterActivated:
            case PowerEffectState.LerpAfterDeactivated:
            case PowerEffectState.LerpToToggleOn:
            case PowerEffectState.LerpToToggleOff:
                // The fraction of the 0.5 s interval that has passed. For example, 0.25 s in gives
                // 0.5, halfway. Both Lerps clamp above 1, so a late frame lands exactly on the
                // target, and the state then returns to None.
                lerpValCal = ((Time.realtimeSinceStartup - startTime) / lerpInterval);
                GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", Color.Lerp(startColor, targetColor, lerpValCal));
                GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", Mathf.Lerp(startFloat, targetFloat, lerpValCal));
                if (lerpValCal >= 1f)
                {
                    state = PowerEffectState.None;
                }
                break;
            case PowerEffectState.None:
                break;
            default:
                break;
        }

        base.Update();
    }


    protected override void ToggleEffectStart()
    {
        SetupToggleOff();
        base.ToggleEffectStart();
    }

    protected override void ToggleEffectUpdate()
    {
        // A new fade starts only after the current one has finished, and each new fade reverses
        // the last, so one full blink takes 1 s.
        if(state == PowerEffectState.None)
        {
            if (isToggledOn)
            {
                SetupToggleOff();
            }
            else
            {
                SetupToggleOn();
            }
        }

        base.ToggleEffectUpdate();
    }

    protected override void ToggleEffectEnd()
    {
        base.ToggleEffectEnd();
    }

    private void SetupToggleOff()
    {
        startTime = Time.realtimeSinceStartup;
        startColor = invisibilityColor;
        // Toggling fades to plain white, not to the body colour that TurnOffEffect uses.
        targetColor = Color.white;
        startFloat = 1;
        targetFloat = 11;
        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        state = PowerEffectState.LerpToToggleOff;
        isToggledOn = false;
    }

    private void SetupToggleOn()
    {
        startTime = Time.realtimeSinceStartup;
        startColor = Color.white;
        targetColor = invisibilityColor;
        startFloat = 11;
        targetFloat = 1;
        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1f);
        state = PowerEffectState.LerpToToggleOn;
        isToggledOn = true;
    }

}
