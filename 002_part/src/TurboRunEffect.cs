/*
 * Drives the player's turbo look. Turning on and blinking set start and target values for body
 * color, rim power and fire color, and Update fades between them over half a second of real time;
 * turning off writes the final values at once. A private state value records whether a fade is
 * running, and toggle updates only start the next fade once the last one has finished. While
 * active, the fire object is shown only when the player is grounded.
 */
using UnityEngine;

public class TurboRunEffect : PowerUpEffect
{
    private PowerEffectState state;
    private float startFloat = 11f;
    private float targetFloat = 1f;
    private Color startColor;
    private Color targetColor;
    private Color boostColor;
    private Color rimColor;
    private Color fireStartColor;
    private Color fireTargetColor;
    private Color defaultColor;

    private float lerpValCal;
    private float startTime;
    private float lerpInterval;

    /// <summary>
    /// Reads the manager's current body color, so the manager instance must exist first; the flags
    /// tell the base class this effect changes body color and may blink.
    /// </summary>
    public TurboRunEffect(int weight)
    {
        this.weight = weight;

        startColor = PowerUpEffectManager.instance.PlayerCurrentBodyColor;
        boostColor = new Color(0.5254902f, 0.15686275f, 0.0f, 1);
        targetBodyColor = boostColor;

        rimColor = new Color(1, 1, 0.50980395f, 1);
        defaultColor = new Color(0.9019608f, 0.5529412f, 0.1882353f, 1);
        lerpInterval = 0.5f;        
        
        willChangeBodyColor = true;
        canToggle = true;
        state = PowerEffectState.None;       
    }


    public override void TurnOnEffect()
    {

		base.TurnOnEffect();
        GameManager.Instance.Player.PlayerBoostFireGO.SetActiveRecursively(true);       

        // Fades the body from the current color to the boost color, rim power from 11 to 1 and
        // fire alpha from 0 to 0.25.
        startColor = PowerUpEffectManager.instance.PlayerCurrentBodyColor;
        targetColor = boostColor;
        startFloat = 11f;
        targetFloat = 1f;
        fireStartColor = fireTargetColor = defaultColor;
        fireStartColor.a = 0f;
        fireTargetColor.a = 0.25f;



        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyInnerColor", 0);

        // Timestamps the fade; Update measures elapsed real time from here.
        startTime = Time.realtimeSinceStartup;
        state = PowerEffectState.LerpAfterActivated;

        
    }

    public override void TurnOffEffect()
    {

		base.TurnOffEffect();

        // Resets the base class's toggle flag.
        toggle = false;

        GameManager.Instance.Player.PlayerBoostFireGO.SetActiveRecursively(false);    
        
        startColor = boostColor;
        targetColor = PowerUpEffectManager.instance.PlayerNextBodyColor;

        startFloat = 1f;
        targetFloat = 11f;

        fireStartColor = fireTargetColor = defaultColor;
        fireStartColor.a = 0.25f;
        fireTargetColor.a = 0f;

        // Writes the final body, rim and fire values straight to the materials rather than fading.
        GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", targetColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", targetFloat);


        GameManager.Instance.Player.PlayerBoostFireGO.renderer.material.SetColor("_Color", fireTargetColor);
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1);


    }


    public override void Update()
    {
        base.Update();

        if (isActive)
        {
            // Hides the fire in the air and shows it again on landing, checking active first so it
            // only switches when the state changes.
            if (!GameManager.Instance.PlayerController.IsGrounded())
            {
                if (GameManager.Instance.Player.PlayerBoostFireGO.active)
                {
                    GameManager.Instance.Player.PlayerBoostFireGO.SetActiveRecursively(false);
                }
            }
            else
            {
                if (!GameManager.Instance.Player.PlayerBoostFireGO.active)
                {
                    GameManager.Instance.Player.PlayerBoostFireGO.SetActiveRecursively(true);
                }
            }
        }

        switch (state)
        {
            case PowerEffectState.LerpAfterActivated:
            case PowerEffectState.LerpAfterDeactivated:
            case PowerEffectState.LerpToToggleOn:                 
            case PowerEffectState.LerpToToggleOff:                 
                // Real time ignores Time.timeScale; e.g. 0.25 s after startTime this is 0.5,
                // halfway. Color.Lerp and Mathf.Lerp clamp above 1, so the last frame lands
                // exactly on the targets.
                lerpValCal = (Time.realtimeSinceStartup - startTime) / lerpInterval;               
               
                GameManager.Instance.Player.PlayerMaterial.SetColor("_Color", Color.Lerp(startColor, targetColor, lerpValCal));
                GameManager.Instance.Player.PlayerMaterial.SetFloat("_RimPower", Mathf.Lerp(startFloat, targetFloat, lerpValCal));

                GameManager.Instance.Player.PlayerBoostFireGO.renderer.material.SetColor("_Color", Color.Lerp(fireStartColor, fireTargetColor, lerpValCal));                

                if (lerpValCal >= 1.0f)
                {
                    // _ApplyColor is cleared at the end of every fade except the toggle-off one,
                    // which leaves it set.
                    if (state != PowerEffectState.LerpToToggleOff)
                    {
                        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 0);
                    }
                    state = PowerEffectState.None;
                    
                }

                break;

            case PowerEffectState.None:

                break;
        }
    }

    protected override void ToggleEffectStart()
    {
        // The blinking toggle always begins by fading to the off look; the toggle update switches
        // it back on once that fade ends.
        SetupToggleOff();
        base.ToggleEffectStart();        
    }
    protected override void ToggleEffectUpdate()
    {
        // Starts the next fade only when the last one has ended, alternating looks to make the
        // blink.
        if (state == PowerEffectState.None)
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

    /// <summary>
    /// Sets off-look values, stamps startTime and starts the fade to the off look.
    /// </summary>
    void SetupToggleOff()
    {
        // Fire is disabled while its alpha fades from 0.25 to 0, and the body fades from white to
        // the boost color.
        GameManager.Instance.Player.PlayerBoostFireGO.SetActiveRecursively(false);

        startColor = Color.white;
        targetColor = boostColor;
        startFloat = 11f;
        targetFloat = 1f;
        
        fireStartColor = fireTargetColor = defaultColor;
        fireStartColor.a = 0.25f;
        fireTargetColor.a = 0f;

        // Enables _ApplyColor for this fade; it stays set after the fade ends.
        GameManager.Instance.Player.PlayerMaterial.SetFloat("_ApplyColor", 1);
        
        startTime = Time.realtimeSinceStartup;
        state = PowerEffectState.LerpToToggleOff;
        isToggledOn = false;
    
    }
    /// <summary>
    /// Reverse of the toggle-off setup; it uses the LerpAfterActivated state, so _ApplyColor is
    /// cleared when this fade ends.
    /// </summary>
    void SetupToggleOn()
    {
        GameManager.Instance.Player.PlayerBoostFireGO.SetActiveRecursively(true);

        startColor = boostColor;
        targetColor = Color.white;
        startFloat = 1f;
        targetFloat = 11f;

        fireStartColor = fireTargetColor = defaultColor;
        fireStartColor.a = 0f;
        fireTargetColor.a = 0.25f;


        GameManager.Instance.Player.PlayerMaterial.SetColor("_RimColor", rimColor);

        startTime = Time.realtimeSinceStartup;
        state = PowerEffectState.LerpAfterActivated;

        isToggledOn = true;
    }

    /// <summary>
    /// All four fade states share one branch in Update; None means no fade is running.
    /// </summary>
    private enum PowerEffectState
    {
        LerpAfterActivated,
        LerpAfterDeactivated,
        LerpToToggleOn,       
        LerpToToggleOff,    
        None
    }
}
