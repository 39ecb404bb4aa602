using UnityEngine;

/// <summary>
/// The coin meter of a run: every coin fills it, and each time it is full it empties and the
/// fill streak (at most 4) goes up by one. The streak adds to the score multiplier.
/// </summary>
public class BonusMeter : MonoBehaviour
{
	public static BonusMeter Instance;

	public int MeterMaxValue = 50;
	public int maxFillStreak = 4;

	public int MeterFilledValue { get; private set; }
	public int MeterFillStreak { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void FillMeter(int value)
	{
		// A large pickup can fill the meter more than once; what is left over stays in it.
		MeterFilledValue += value;
		while (MeterFilledValue >= MeterMaxValue)
		{
			MeterFilledValue -= MeterMaxValue;
			if (MeterFillStreak < maxFillStreak)
			{
				MeterFillStreak++;
			}
		}
	}

	public void ResetMeterLevel()
	{
		MeterFilledValue = 0;
		MeterFillStreak = 0;
	}
}
