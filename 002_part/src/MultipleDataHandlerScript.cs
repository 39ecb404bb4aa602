using UnityEngine;

/// <summary>
/// A store row: shows the count held, the price, the upgrade progress, the status and the
/// description of the current level, each on its own part (a row may leave parts out).
/// </summary>
public class MultipleDataHandlerScript : MonoBehaviour {

	public ValueEditScript count;
	public ValueEditScript price;
	public ValueEditScript progress;
	public ValueEditScript status;
	public ValueEditScript description;
	/// <summary>
	/// The description shown for each upgrade level.
	/// </summary>
	public string[] itemDescriptions;

	public void SetValue(int countValue, int priceValue) {
		Show(count, countValue.ToString());
		Show(price, priceValue.ToString());
	}

	/// <summary>A full bar is the last level: nothing is left to buy, and the price reads "FULL".</summary>
	public void SetValue(float progressValue, int priceValue) {
		if (progress != null)
			progress.SetValue(progressValue);
		Show(price, progressValue >= 1f ? "FULL" : priceValue.ToString());
	}

	public void SetValue(string priceValue, string statusValue) {
		Show(price, priceValue);
		Show(status, statusValue);
	}

	public void SetItemDescription(int level) {
		if (description != null)
			description.SetValue(itemDescriptions[level]);
	}

	void Show(ValueEditScript part, string value) {
		if (part != null)
			part.SetValue(value);
	}
}
