using UnityEngine;

/// <summary>
/// A script DependentScaleScript refers to; no member of it is used.
/// </summary>
public class UpdateScaleScript : MonoBehaviour {
}
