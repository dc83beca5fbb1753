/*
 * Holds the values for one tower row, copied from the table by TowerManager.Init, plus a bPass
 * flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class St_Tower
{
	public    int   	Id;//闯塔楼层的ID
	public	  string	Name	;//闯塔楼层的名称
	public 	  string	NameX;
	public	  int		UnLockLevel;//解锁等级
	public 	  string	Icon_UnActive;//未解锁图标
	public 	  string	Icon_Active;//解锁图标
	public 	  int		Pos_X;
	public 	  int		Pos_Y;
	
	public bool bPass;
}
