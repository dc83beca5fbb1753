/*
 * Shows one donation entry as text 8190, formatted with the donor's name and amount.
 */
using System;
using UnityEngine;

public class GangContributeInfoController : MonoBehaviour {
	public UILabel name;

    public void SetData(int Amount,String Name,int index)
    {
        this.name.text = String.Format(CDataMgr.GetText(8190), Name.ToString(), Amount.ToString());
    }
    void Awake()
    {
    }
}
