/*
 * Lists claimable gifts as stacked rows under m_ItemList, in one of two modes chosen by m_type:
 * compensation gifts (plus an optional gift-code row and a bank row) or charge awards. Start sends
 * the queries, and the replies arrive through Client events subscribed in Awake. ItemQuery
 * rebuilds all result rows, and RemoveGift and DisplayBank update them later. Rows sit 135 units
 * apart, placed by the shared counter index, and prefabs maps each result's hash code to its row
 * so that later updates find it.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GiftAwardUI : MonoBehaviour
{
	
	private List<S2CActivityItemQueryResult> results;
	
	public GiftType m_type;
	private int index;
	
	public GameObject m_ItemList;
	
	private GameObject m_bank;
	private GameObject m_code;
	
	private Dictionary<int, GameObject> prefabs = new Dictionary<int, GameObject>();
	
	void Awake()
	{
		// Which events are subscribed depends on m_type, so it must be set before Awake and must
		// not change before OnDestroy removes the same handlers.
		if (m_type == GiftType.GIFT)
		{
			Client.Instance.CompensationQuery += ItemQuery;
			Client.Instance.CompensationGain += RemoveGift;
			Client.Instance.BankBalance += DisplayBank;
		}
		else
		{
			Client.Instance.ChargeAwardQuery += ItemQuery;
			Client.Instance.ChargeAwardGain += RemoveGift;
		}
	}
		
	void OnDestroy()
	{
		if (m_type == GiftType.GIFT)
		{
			Client.Instance.CompensationQuery -= ItemQuery;
			Client.Instance.CompensationGain -= RemoveGift;
			Client.Instance.BankBalance -= DisplayBank;
		}
		else
		{
			Client.Instance.ChargeAwardQuery -= ItemQuery;
			Client.Instance.ChargeAwardGain -= RemoveGift;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		if (m_type == GiftType.GIFT) 
		{
			CClientSendMessage.SendCompensationQuery();
			CClientSendMessage.SendBankBalance();
			ServerlistAnalyse server = Client.Instance.ServerlistResult;
			// The code row is built before any reply arrives, so it takes slot 0; in this mode
			// ClearData restarts the gift rows at slot 1, below it.
			if (server.ActiveCodeOpen)
				BuildGiftCodePrefab();
		}
		else
			CClientSendMessage.SendChargeAwardQuery();
	}
	private void ClearData ()
	{
		if (results != null)
		{
			results.Clear();
			results = null;
		}
		// Only result rows are destroyed here; the gift-code row and the bank row survive a new
		// query.
		foreach (int key in prefabs.Keys)
		{
			GameObject item = null;
			prefabs.TryGetValue(key, out item);
			if (item != null)
			{
				Destroy(item);
			}
		}
		prefabs.Clear();
		
		if (m_type == GiftType.GIFT) index = 1;
		else index = 0;
	}
	
	private void ItemQuery (List<S2CActivityItemQueryResult> lists)
	{
		ClearData();
		results = lists;
		BuildGiftPrefab();
	}
	
	private void BuildGiftPrefab()
	{
		//常规奖品-根据礼包列表（循环）创建奖品道具，并放置在列表中
		foreach (S2CActivityItemQueryResult result in results)
		{
			GameObject clone = (GameObject)Resources.Load("Prefab/UI/Award/GiftItem", typeof(GameObject));
		    GameObject newPrefab = NGUITools.AddChild(m_ItemList, clone);
			GiftItemCell cell = newPrefab.GetComponent<GiftItemCell>();
			
		    cell.SetGiftData( result.activity_id, result.item_code, result.item_num, m_type );
		    UIDragObject dragging = newPrefab.GetComponent<UIDragObject>();
		    dragging.target = m_ItemList.gameObject.transform;
		    Vector3 position = newPrefab.transform.localPosition;
		    // With index 1 the row sits at y = -135, and the next one at -270.
		    position.y = -135*index;
		    newPrefab.transform.localPosition = position;
		    index++;
		    
		    prefabs.Add(result.GetHashCode(), newPrefab);
		}
	}
	
	private void BuildGiftCodePrefab()
	{
		if (m_code == null)
		{
			//礼品码-创建礼品码输入界面，并放置在列表
			GameObject clone = (GameObject)Resources.Load("Prefab/UI/Award/GiftCodeItem", typeof(GameObject));
			m_code = NGUITools.AddChild(m_ItemList, clone);
		    UIDragObject dragging = m_code.GetComponent<UIDragObject>();
		    dragging.target = m_ItemList.gameObject.transform;
		    Vector3 position = m_code.transform.localPosition;
		    position.y = -135*index;
		    m_code.transform.localPosition = position;
		    index++;
		}
	}
	
	private void RefreshUI()
	{
		// Rows are restacked from slot 0 in a fixed order (code row, remaining results in list
		// order, then the bank row), which closes any gap left by a removed result.
		index = 0;
		if (m_code != null)
		{
		    Vector3 position = m_code.transform.localPosition;
		    position.y = -135*index;
		    m_code.transform.localPosition = position;	
		    index++;
		}
		
	    foreach (S2CActivityItemQueryResult result in results)
	    {
	    	GameObject item = null;
	    	if (prefabs.ContainsKey(result.GetHashCode()))
			{
    			prefabs.TryGetValue(result.GetHashCode(), out item);
			}
		    if (item != null)
		    {
		    	GiftItemCell cell = item.GetComponent<GiftItemCell>();
		    	cell.SetGiftData( result.activity_id, result.item_code, result.item_num, m_type );
			    Vector3 position = item.transform.localPosition;
			    position.y = -135*index;
			    item.transform.localPosition = position;
			    index++;
		    }
	    }
		
		if (m_bank != null)
		{
		    Vector3 position = m_bank.transform.localPosition;
		    position.y = -135*index;
		    m_bank.transform.localPosition = position;	
		    index++;
		}
	}
	
	private void RemoveGift (long giftId, string itemCode, int itemNum)
	{
		if (results != null)
		{
			S2CActivityItemQueryResult needRemove = null;
			foreach (S2CActivityItemQueryResult result in results)
			{
				// Only the first row with the same activity id and item code is handled. Claiming
				// its whole count removes the row; a smaller claim lowers the shown count, so 5
				// minus 2 leaves 3.
				if (result.activity_id == giftId && result.item_code == itemCode)
				{
					if (result.item_num == itemNum)
					{
						needRemove = result;
					}
					else
					{
						result.item_num = result.item_num - itemNum;
						RefreshUI();
					}
					break;
				}
			}
			
			if (needRemove != null)
			{
				GameObject item = null;
				prefabs.TryGetValue(needRemove.GetHashCode(), out item);
				if (item != null)
				{
					prefabs.Remove(needRemove.GetHashCode());
					Destroy(item);
				}
				results.Remove(needRemove);
				RefreshUI();
			}
		}
	}
	
	private void DisplayBank(int itemNum)
	{
		// A non-positive balance is ignored, and any existing bank row keeps its old value. The
		// row is created once, at the current index, and reused on later updates.
		if (itemNum > 0)
		{
			if (m_bank == null)
			{
				GameObject clone = (GameObject)Resources.Load("Prefab/UI/Award/GiftItem", typeof(GameObject));
			    m_bank = NGUITools.AddChild(m_ItemList, clone);
			    UIDragObject dragging = m_bank.GetComponent<UIDragObject>();
			    dragging.target = m_ItemList.gameObject.transform;
			    Vector3 position = m_bank.transform.localPosition;
			    position.y = -135*index;
			    m_bank.transform.localPosition = position;
			    index++;
			}
			GiftItemCell cell = m_bank.GetComponent<GiftItemCell>();
			cell.SetGiftData( 1102, "i-6", itemNum, GiftType.Bank );	
		}
	}
}
