using UnityEngine;

/// <summary>
/// A segment that is laid several times in a row: between min and max times, as the
/// difficulty settings of its obstacle give them.
/// </summary>
public class RecurringSegment : Segment
{
	public int min = 1;
	public int max = 1;
}
