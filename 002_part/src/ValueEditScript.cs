using UnityEngine;

/// <summary>
/// Shows a value: text on its label, a 0..1 value on its bar (or, without a bar, as the
/// object's x scale). Label and bar default to the ones on the same object. "ResetValue" puts
/// back the text the label showed at start.
/// </summary>
public class ValueEditScript : MonoBehaviour {

	public UILabel label;
	public UIProgressBar bar;

	string startText;

	void Start() {
		if (label == null)
			label = GetComponent<UILabel>();
		if (label != null)
			startText = label.text;
	}

	public void SetValue(string value) {
		if (label == null)
			label = GetComponent<UILabel>();
		label.text = value;
	}

	public void SetValue(float value) {
		if (bar == null)
			bar = GetComponent<UIProgressBar>();
		if (bar != null)
			bar.value = value;
		else
			transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
	}

	void ResetValue() {
		SetValue(startText);
	}
}
