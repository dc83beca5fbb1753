/*
 * Shows a list of slot machine award rows, rebuilt each time the client raises its tiger log
 * event. The component subscribes in Awake and unsubscribes in OnDestroy. showLogUI first destroys
 * the rows from the previous call. It then creates one AwardLogCell prefab per award under
 * m_CellList, stacked downward, and records each row in prefabs. ClearPrefab can then remove them
 * on the next refresh or when the log is closed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;

public class TigerAwardLog : MonoBehaviour
{
	public GameObject m_CellList;
	
	/// <summary>
	/// Every row created by showLogUI goes here, so ClearPrefab can destroy all of them and rows
	/// never pile up across refreshes.
	/// </summary>
	private HashSet<GameObject> prefabs = new HashSet<GameObject>();
	
	// Use this for initialization
	void Awake()
	{
		Client.Instance.TigerLog += new Client.OnTigerLog(showLogUI);
	}
	
	void OnDestroy()
	{
		// A new delegate for the same method on the same instance removes the one added in Awake,
		// because delegate removal matches by target and method.
		Client.Instance.TigerLog -= new Client.OnTigerLog(showLogUI);
	}
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void showLogUI(List<S2CSlotAward> awards)
	{
		// The old rows are destroyed before any new ones are created, so each event fully replaces
		// the list.
		ClearPrefab();
		int index = 0;
		foreach (S2CSlotAward item in awards) {
			
			UnityEngine.Object CellCfg = Resources.Load("Prefab/UI/AwardLogCell", typeof(GameObject));
			GameObject m_Pre = NGUITools.AddChild(m_CellList, CellCfg as GameObject);
			
			AwardLogCell logCell = m_Pre.GetComponent<AwardLogCell>();
			// param2 stays -1 except for award type 99, where the award value is passed in both
			// value slots.
			long param2 = -1;
			if (item.awardType == 99) {
				param2 = item.award;
			}
			// BuildStrByAward only maps types 0 to 3, so a type 99 row gets an empty type string.
			logCell.SetData(BuildStrByAward(item.awardType), item.award, param2, 1);
			UIDragObject dragObj = m_Pre.GetComponent<UIDragObject>();
			dragObj.target = m_CellList.transform;
			
			Vector3 scale = m_Pre.transform.localScale;
			scale.Set(1f, 1f, 1f);
			m_Pre.transform.localScale = scale;
			Vector3 pos = m_Pre.transform.localPosition;
			pos.x = 0;
			// Rows step down 35 units from y = 60: the first row is at 60, the second at 25 and
			// the third at -10.
			pos.y = 60 - index * 35;
			pos.z = 0;
			m_Pre.transform.localPosition = pos;
			
			prefabs.Add(m_Pre);
			
			index ++;
		}
	}
	
	void OnCloseLog()
	{
		// The panel is hidden first, then its rows are destroyed.
		this.gameObject.SetActiveRecursively(false);
		
		ClearPrefab();
	}
	
	void ClearPrefab()
	{
		foreach (GameObject prefab in prefabs) {
			
			UnityEngine.Object.Destroy(prefab);
		}
		
		prefabs.Clear();
	}
	
	/// <summary>
	/// 构建字符串
	/// </summary>
	/// <param name='awardType'>
	/// 类型值
	/// </param>
	public string BuildStrByAward(Int32 awardType)
	{
		
		String strs = string.Empty;
		// Any type outside 0 to 3 falls through and returns an empty string.
		switch (awardType) {
		case 0:
			strs = CDataMgr.GetText(4031);
			break;
		case 1:
			strs = CDataMgr.GetText(3004);
			break;
		case 2:
			strs = CDataMgr.GetText(7006);
			break;
		case 3:
			strs = CDataMgr.GetText(3005);
			break;
		}
		
		return strs;
	}
}
