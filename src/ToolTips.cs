/*
 * Holds radio buttons and a name label for other code to use; it has no behaviour.
 */
using UnityEngine;

public class ToolTips: MonoBehaviour
{
	public UIRadioButton[] btns;

	public UILabel lbl_name;
}
