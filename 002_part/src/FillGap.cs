/*
 * Drives a gap-filling collider whose solidity and visibility follow the game mode. In this
 * class's Update, while auto mode or invisibility is active, the collider is solid and the
 * renderer shown; otherwise it is a trigger and hidden, which overrides FillTheGap and OpenGap on
 * the next frame. When PowerUpsManager requests blinking, the material alpha pulses between about
 * 0.1 and 1. In multiplayer and bot states, Start also creates a separate solid collider for
 * remote players.
 */
using UnityEngine;

public class FillGap : MonoBehaviour
{
    public bool doBlinking = false;
    Color tempColor = Color.white;
    /// <summary>
    /// Alpha change per second; its sign flips at each end of the pulse.
    /// </summary>
    float Speed = -3;
    protected GameObject remotePlayerFillGap = null;
    BoxCollider remotePlayerFillGapCollider = null;
    protected virtual void Start ()
    {
        if(renderer!=null)
        {
            // Visibility starts matched to solidity: shown only when the collider blocks.
            renderer.enabled = !collider.isTrigger;
        }
        tempColor.a = 1;
        if(renderer!=null)
            renderer.material.SetColor("_Color",tempColor); 
        
        if(GameManager.Instance.currentState!=null)
        {
            if(GameManager.Instance.currentState.Name== "playingMultiplayerGame" || GameManager.Instance.currentState.Name== "multiplayerGameStart" || GameManager.Instance.currentState.Name== "playingBotGame")
            {
                // Sibling object copying this transform, with an always-solid BoxCollider on layer
                // 17 for other players, independent of this collider's trigger state.
                remotePlayerFillGap = new GameObject("NetworkPlayerFillGap");
                remotePlayerFillGap.transform.parent = this.transform.parent;
                remotePlayerFillGap.transform.position = this.transform.position;
                remotePlayerFillGap.transform.rotation = this.transform.rotation;
                remotePlayerFillGap.transform.localScale = this.transform.localScale;
                remotePlayerFillGap.layer = 17;
                remotePlayerFillGapCollider = remotePlayerFillGap.AddComponent<BoxCollider>();
                remotePlayerFillGapCollider.isTrigger = false;
            }
        }
    }

    protected virtual void Update ()
    {
        if(PowerUpsManager.Instance.BlinkFillGaps&& renderer!=null)
        {
            // At Speed -3 and 60 frames per second, alpha drops about 0.05 per frame, reaching 0.1
            // in roughly 0.3 seconds before reversing.
            tempColor.a += Time.deltaTime * Speed;

            // Alpha may overshoot the bounds by one frame's step before the direction flips.
            if (tempColor.a <= 0.1f || tempColor.a >= 1)
                Speed *= -1;

            renderer.material.SetColor("_Color",tempColor);
        }
        else if(tempColor.a<1 && renderer!=null)
        {
            tempColor.a = 1;
            renderer.material.SetColor("_Color",tempColor);
        }
        // Each check changes state only on a mismatch, so the renderer is toggled once per
        // transition, not every frame.
        if ((GameManager.Instance.RunInAutoMode||PowerUpsManager.Instance.IsInvisibilityActivated)&&collider.isTrigger)
        {
            collider.isTrigger = false;
            if(renderer!=null)
            {
                renderer.enabled = true;
            }
        }
        if ((!GameManager.Instance.RunInAutoMode && !PowerUpsManager.Instance.IsInvisibilityActivated) && !collider.isTrigger)
        {
            collider.isTrigger = true;
            if(renderer!=null)
            {
                renderer.enabled = false;
            }
        }
    }

    protected virtual void FillTheGap ()
    {
        collider.isTrigger = false;
        if(renderer!=null)
        {
            renderer.enabled = true;
        }
    }

    protected virtual void OpenGap ()
    {
        if(renderer!=null)
        {
            renderer.enabled = false;
        }
        // Resets alpha to 1; Update's branch on BlinkFillGaps still decides whether the pulse
        // runs.
        doBlinking = false;
        collider.isTrigger = true;
    }


    protected virtual void Blink ()
    {
        doBlinking = true;
        tempColor.a = 1;
    }

    protected virtual void StopBlinking()
    {
        doBlinking = false;
        tempColor.a = 1;
        if(renderer!=null)
            renderer.material.SetColor("_Color",tempColor);
    }
}
