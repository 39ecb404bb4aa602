/*
 * Base class for the player's power-up visuals. TurnOnEffect and TurnOffEffect set isActive and
 * clear toggling. Update calls ToggleEffectUpdate each frame only while the effect is active,
 * allows toggling and is toggled on, and subclasses use that for blinking.
 */
using UnityEngine;

public class PowerUpEffect
{
    protected bool isActive;
    protected bool canToggle;
    protected bool toggle;
    protected int weight;
    protected bool willChangeBodyColor;
    protected bool isToggledOn;

    protected Color targetBodyColor;

    public PowerUpEffect()
    {
        targetBodyColor = new Color();
    }

    public bool IsActive { get { return isActive; } }
    public bool CanToggle { get { return canToggle; } }
    public bool ChangesBodyColor { get { return willChangeBodyColor; } }
    /// <summary>
    /// The hooks fire only on a change. Off to on raises PowerUpsManager's warning count and calls
    /// ToggleEffectStart; on to off lowers the count and calls ToggleEffectEnd. Setting the same
    /// value again does nothing, which keeps the count balanced.
    /// </summary>
    public bool ToggleEffect { get { return toggle; } set {
        if(!toggle && value)
        {
            PowerUpsManager.Instance.powerUpWarningRC++;
            ToggleEffectStart();
        } else if(toggle && !value)
        {
            PowerUpsManager.Instance.powerUpWarningRC--;
            ToggleEffectEnd();
        }
        toggle = value;
    } }
    public int Weight { get { return weight; } set { weight = value; } }

    public Color TargetBodyColor { get { return targetBodyColor; } }
    
    

    protected virtual void ToggleEffectStart()
    {
        
    }

    protected virtual void ToggleEffectUpdate()
    {

    }

    protected virtual void ToggleEffectEnd()
    {
    }

    public virtual void Update()
    {
        if (isActive && canToggle && toggle)
        {
            ToggleEffectUpdate();
        }
    }

    public virtual void TurnOnEffect()
    {
        isActive = true;
        ToggleEffect = false;
    }

    public virtual void TurnOffEffect()
    {
        isActive = false;
        ToggleEffect = false;
    }
}
