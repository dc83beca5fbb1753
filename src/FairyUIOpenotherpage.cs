/*
 * On enable, when a fairy exists, passes the bag UI and avatar to the child SpriteEquipController,
 * shows the avatar, and finds the page whose name ends with "SpriteEvolveUI". Update then waits
 * until that page is active and passes its SpriteEvolveController the evolve chooser and avatar.
 * mbEnvolveActive marks that step as done or not needed.
 */
using UnityEngine;

public class FairyUIOpenotherpage : MonoBehaviour {

    public GameObject BagUI;
    public GameObject sprite_avatar;

    public GameObject FairyEnvolve;
    private GameObject targetObj;
    private SpriteEvolveController EnvolveController;
    private bool mbEnvolveActive = false;
	void OnEnable ()
    {
        if (Client.FairyMgr.GetFairy() != null)
        {
            SpriteEquipController controller = transform.GetComponentInChildren<SpriteEquipController>();
            controller.OpenBag.m_UI = BagUI;
            controller.sprite_avatar = sprite_avatar;

            // The flag is only reset for this ID; other IDs keep its previous value, which starts
            // as false.
            if (Client.FairyMgr.GetFairy().ID == CFairy.MinLevelID)
            {
                mbEnvolveActive = false;
            }

            Helper.SetGameObjVisibleIfNot(sprite_avatar, true);

            UIPageController page = transform.GetComponentInChildren<UIPageController>();
            foreach (GameObject cell in page.pages)
            {
                if (cell.name.EndsWith("SpriteEvolveUI"))
                {
                    targetObj = cell;
                }
            }
        }
        else
        {
            // Without a fairy no page is found, so the flag is set to keep Update from reading
            // targetObj.
            mbEnvolveActive = true;
        }
	}

    void Update()
    {
        // The wiring runs the first frame the evolve page is active, and the flag then stops it
        // from repeating.
        if ((!mbEnvolveActive) && (targetObj.active))
        {
            EnvolveController = targetObj.GetComponentInChildren<SpriteEvolveController>();
            EnvolveController.m_EvolveChooseGO = FairyEnvolve;
            EnvolveController.sprite_avatar = sprite_avatar;
            mbEnvolveActive = true;
        }
    }
}
