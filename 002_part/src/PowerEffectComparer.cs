/*
 * Sorts power-up effects by ascending Weight, so lighter effects come first. Equal weights compare
 * as equal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerEffectComparer : IComparer<PowerUpEffect>
{
    public int Compare(PowerUpEffect x, PowerUpEffect y)
    {
        if (x.Weight > y.Weight)
            return 1;
        else if (x.Weight < y.Weight)
            return -1;
        else
            return 0;
    }
}
