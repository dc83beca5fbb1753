/*
 * Drives the activity panel. Selecting a cell shows its activity's time, description and award.
 * The arrow buttons follow the page controller's current page. The enter button opens the screen,
 * or sends the message, for the selected activity's ID. The selection is held in SelecItemCell and
 * set from outside through SetSelectItemCell. OnSelectItemCell reads that stored cell rather than
 * its argument, so the setter must run before it.
 */
using UnityEngine;

public class ActivityUI : MonoBehaviour
{
	private ActivityItemCell SelecItemCell = null;
	public UIPageController pageContoler;
	public ActivityItemCell[] itemCells;
	public UILabel lbl_time;
	public UILabel lbl_desc;
	public UILabel lbl_award;
	public GameObject EnterBtn;
	public GameObject LeftBtn;
	public GameObject RightBtn;
	
	public ActivityItemCell GetSelectItemCell()
	{
		return SelecItemCell;
	}
	
	public void SetSelectItemCell(ActivityItemCell cell)
	{
		SelecItemCell = cell;
	}
	
	//刷新选择的活动的信息（活动时间，描述，奖励
	void RefreshSelect()
	{
		// The labels stay unchanged when no cell is selected or the selected cell has no activity.
		if(SelecItemCell != null && SelecItemCell.AC != null)
		{
			lbl_time.text = SelecItemCell.AC.time;
			lbl_desc.text = SelecItemCell.AC.Desc;
			lbl_award.text = SelecItemCell.AC.award;
		}
	}
	
	void Awake()
	{
		// This start state matches page 0: no way back, a way forward.
		LeftBtn.SetActiveRecursively(false);
		RightBtn.SetActiveRecursively(true);	
	}
	
	void OnDestroy()
    {
        SelecItemCell = null;
    }
	
	void OnSelectItemCell(ActivityItemCell itemcell)
	{
		for(int i = 0; i < itemCells.Length; i ++)
		{
			itemCells[i].Select(false);
		}
		// The enter button is shown by default and hidden again below only for ID 6.
		EnterBtn.SetActiveRecursively(true);
		itemcell.Select(true);
		if(SelecItemCell.AC.ID == 6)//商人暂时没有界面
		{
			EnterBtn.SetActiveRecursively(false);	
		}
		RefreshSelect();
	}
	
	/// <summary>
	/// Last page index applied to the arrows. It starts at 0 to match Awake's arrow state, so
	/// Update changes nothing until the page moves.
	/// </summary>
	int m_iPage = 0;
	//刷新翻页按钮
	void RefreshArrow()
	{
		// Arrows change only when the page differs from the last seen one; middle pages show
		// both arrows.
		if(m_iPage != pageContoler.GetLastPage())
		{
			if(pageContoler.GetLastPage() == 0)
			{
				LeftBtn.SetActiveRecursively(false);
				RightBtn.SetActiveRecursively(true);
			}
			else if(pageContoler.GetLastPage() == pageContoler.pages.Length-1)
			{
				LeftBtn.SetActiveRecursively(true);
				RightBtn.SetActiveRecursively(false);
			}
			else
			{
				LeftBtn.SetActiveRecursively(true);
				RightBtn.SetActiveRecursively(true);
			}
			m_iPage = pageContoler.GetLastPage();
		}
		
	}
	
	//上一页
	void OnArrowLeft()
	{
		// Asks the controller for the page before the current one. RefreshArrow updates the arrows
		// only if the page actually changed, and it also runs every frame from Update.
		pageContoler.SendMessage("OnTurnToPage",pageContoler.GetLastPage()-1,SendMessageOptions.DontRequireReceiver);
			
		RefreshArrow();
	}
	
	void Update()
	{
		RefreshArrow();
	}
	//下一页
	void OnArrowRight()
	{
		pageContoler.SendMessage("OnTurnToPage",pageContoler.GetLastPage()+1,SendMessageOptions.DontRequireReceiver);
		
		RefreshArrow();
	}

	void OnEnter()
	{
		if(SelecItemCell == null || SelecItemCell.AC == null)
		{
			return;
		}
		// Players below the activity's required level get a system text and nothing opens.
		if(SelecItemCell != null && Client.ClientRole.level < SelecItemCell.AC.Lv)
        {
            Client.ShowSystemText(EClientText.E_CT_1100);
            return;
        }
		 // Each listed activity either loads its scene with a matching client state, shows a UI
		 // node, or sends a territory-enter message. An ID outside these cases does nothing.
		 switch((ENUM_ACTIVITY)SelecItemCell.AC.ID)
         {
         case ENUM_ACTIVITY.ENUM_ACTIVITY_PVP:
			Singleton<Client>.Instance.AsyncLoadLevel("PVPUI",EClientState.E_CS_PVPUI);
			break;
		  case ENUM_ACTIVITY.ENUM_ACTIVITY_HAPPYTRIGER:
			Client.DoUINodeShow("HappyTigerUI",true);
			break;
          case ENUM_ACTIVITY.ENUM_ACTIVITY_PVE:
			Singleton<Client>.Instance.AsyncLoadLevel("PVEMore",EClientState.E_CS_PVEMulity);
			break;
          case ENUM_ACTIVITY.ENUM_ACTIVITY_SLZT:
			Singleton<Client>.Instance.AsyncLoadLevel("TowerScene",EClientState.E_CS_Tower);
			break;
          case ENUM_ACTIVITY.ENUM_ACTIVITY_JTZ:
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER);
			break;
          case ENUM_ACTIVITY.ENUM_ACTIVITY_YSWBZ:
			Singleton<Client>.Instance.AsyncLoadLevel("StoreHouse",EClientState.E_CS_StoreHouse);
			break;
		}
		
			
	}
}
