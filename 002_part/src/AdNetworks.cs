/*
 * Plain data holder for an ad network's type, enabled flag and placement states.
 */
using System.Collections.Generic;


public class AdNetworks
{
    public AdsTypes adtype;

    /// <summary>
    /// Holds one state per placement, since dictionary keys are unique.
    /// </summary>
    public Dictionary<AdPlacements, AdsStates> adPlacementState;

    public bool isEnabled;




}
