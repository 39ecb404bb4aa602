using UnityEngine;

/// <summary>
/// An on/off switch drawn as a scroll bar limited to its two ends (0 = off, 1 = on). The thumb
/// can be dragged anywhere; OnClick (the release) settles it on the nearer end and reports a
/// change through onChange.
/// </summary>
public class LimitScrollBar : MonoBehaviour {

	public delegate void OnChange(bool value);
	public OnChange onChange;

	/// <summary>
	/// The scroll bar whose value is the thumb position; defaults to the one on this object.
	/// </summary>
	public UIProgressBar scrollBar;

	bool value;

	public void SetValue(bool newValue) {
		value = newValue;
		if (Bar != null)
			Bar.value = value ? 1f : 0f;
	}

	void OnClick() {
		bool settled = Bar != null ? Bar.value >= 0.5f : value;
		SetValue(settled);
		if (onChange != null)
			onChange(value);
	}

	UIProgressBar Bar {
		get {
			if (scrollBar == null)
				scrollBar = GetComponent<UIProgressBar>();
			return scrollBar;
		}
	}
}
