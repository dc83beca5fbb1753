using UnityEngine;

/// <summary>
/// Radio button whose unchecked state looks inactive (greyed). InitCheck sets the state without
/// sending anything; a disabled component ignores taps.
/// </summary>
public class UIRadioUnactiveButton : UIRadioButton
{
	public UIWidget[] widgets;
	public Color unactiveColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	protected override void ShowState()
	{
		base.ShowState();
		if (widgets == null)
			return;
		foreach (UIWidget w in widgets)
		{
			if (w != null)
				w.color = check ? Color.white : unactiveColor;
		}
	}

	public void InitCheck(bool state)
	{
		Set(state, false);
	}
}
