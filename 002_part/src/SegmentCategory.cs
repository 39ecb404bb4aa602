using System;
using UnityEngine;

/// <summary>
/// A named group of segment prefabs that the SegmentsGenerator lays while the category is
/// current; trippingEnabled allows the player's side-stumble on it.
/// </summary>
[Serializable]
public class SegmentCategory
{
	public string Name;
	public bool trippingEnabled;
	public Segment[] Segments;
}
