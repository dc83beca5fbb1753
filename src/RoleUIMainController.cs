/*
 * Builds the paged role screen: page 0 is the role equipment page, and each following page belongs
 * to one fairy, in the order the fairy manager returns them. The pages are rebuilt from scratch on
 * every enable and on each sprite update event. Each page controller is wired to the shared
 * avatars, the bag, detail and cultivate panels, and the equip sounds.
 */
using UnityEngine;
using System.Collections;

public class RoleUIMainController : MonoBehaviour
{	
	public UIPageController pageControl;
	
	
	public GameObject rolePagePrefeb;
	
	public GameObject bagUI;
	public GameObject detailUI;

	public GameObject CultivateSprite;
	
	public RoleAvatar role_avatar;

	
	public GameObject spritePagePrefeb;
	public GameObject turnPrefeb;
	
	public Transform turnRoot;


	
	public int pageSize;
	public float turnButtonSpace;

	public AudioClip equipOnSound;
	public AudioClip equipOffSound;
	
	public GameObject sprite_avatar;
	
	private void AddRoleEquipUI()
	{
		GameObject Obj = UIAddPage.AddOnePage(pageControl, rolePagePrefeb, pageSize);
		RoleEquipController controller = Obj.GetComponent<RoleEquipController>();
        controller.Avatar = role_avatar;
		controller.RefreshAvatar ();
		controller.OpenBag.m_UI = bagUI;
		controller.OpenDetail.m_UI = detailUI;
        controller.SetSoundEffect(equipOnSound, equipOffSound);
	}
	
	private void AddSpriteUI(CFairy fairy)
	{
		GameObject Obj = UIAddPage.AddOnePage(pageControl, spritePagePrefeb, turnPrefeb, turnRoot, pageSize, turnButtonSpace);
		SpriteEquipController controller = Obj.GetComponent<SpriteEquipController>();
		controller.sprite_avatar = sprite_avatar;		
		controller.Init(fairy);
		controller.OpenBag.m_UI = bagUI;
		controller.OpenCultivateSprite.m_UI = CultivateSprite;
        controller.SetSoundEffect(equipOnSound, equipOffSound);
	}

	private void AddSpritesUI()
	{
		ArrayList list = Client.FairyMgr.GetFairyOrdeyByBag();
		
		foreach(CFairy fairy in list)
		{
			AddSpriteUI(fairy);
		}
	}
	
	void LoadPage()
	{
		// Old pages and turn buttons are removed before rebuilding, so repeated loads do not stack
		// duplicates.
		pageControl.OnReset();
		NGUITools.RemoveChild(turnRoot);
		NGUITools.RemoveChild(pageControl.transform);
		
		AddRoleEquipUI();
		AddSpritesUI();

		pageControl.SimulatorOnClickTurnPageImmediately(0);
	}
	
	void OnEnable()
	{
		LoadPage();
        Client.Instance.SpriteUPdate += OnSpriteUpdate;
	}
	
	void OnDisable()
	{
        Client.Instance.SpriteUPdate -= OnSpriteUpdate;
	}
	
	void SetUIOpenData(object parms)
	{
        // parms must be a boxed int, or the cast throws. Page 20 opens the role page; otherwise,
        // with fairies present, the first open fairy ID minus 16 plus one picks the page, so 17
        // gives page 2, and an empty list gives page 1.
        int page = (int)parms;
        if (page == 20)
        {
            pageControl.SimulatorOnClickTurnPageImmediately(0);
        }
        else
        {
            if (Client.FairyMgr.GetFairyCount() > 0)
            {
                ArrayList list = Client.FairyMgr.OpenFairy;
                int index = list.Count > 0 ? (int)((long)list[0] - 16L) + 1 : 1;
                pageControl.SimulatorOnClickTurnPageImmediately(index);
            }
        }
	}

    void OnSpriteUpdate()
    {
        LoadPage();
    }
}
