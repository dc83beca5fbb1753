/*
 * Switches from the main angel screen to the blessing panel, either on click or at Start when the
 * angel manager flags a direct opening.
 */
using UnityEngine;

public class AngelMainBlessBtn : MonoBehaviour
{
	public AngelMainUI MainUI;

	public GameObject BlessUI;

	private void OnClick()
	{
		this.MainUI.DestroyEffects();
		this.BlessUI.SetActiveRecursively(true);
		this.MainUI.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Each flag is cleared once used. The god bag flag opens page 2 and the fairy cultivation flag
	/// opens page 1, so with both set, page 1 ends up shown.
	/// </summary>
	private void Start()
	{
		if (Client.AngelMgr.IsOpenGodBag)
		{
			Client.AngelMgr.IsOpenGodBag = false;
			this.MainUI.DestroyEffects();
			this.BlessUI.SetActiveRecursively(true);
			this.MainUI.gameObject.SetActiveRecursively(false);
			this.BlessUI.GetComponent<AngelBlessUI>().TurnPage(2);
		}
		if (Client.AngelMgr.OpenByCultivateFairy)
		{
			Client.AngelMgr.OpenByCultivateFairy = false;
			this.MainUI.DestroyEffects();
			this.BlessUI.SetActiveRecursively(true);
			this.MainUI.gameObject.SetActiveRecursively(false);
			this.BlessUI.GetComponent<AngelBlessUI>().TurnPage(1);
		}
	}
}
