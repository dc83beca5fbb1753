/*
 * Shows rising, fading number popups above a model and reuses their objects. Play takes a MoneyNum
 * from m_Cache, or instantiates m_Prefab when the cache is empty, then places it and sets its
 * digits. From then on the object sits in m_Values. Update moves each one upward, fades it, and
 * hands it to Cache once m_fTime has passed. Cache hides the object and queues it for the next
 * Play. DestoryAll destroys the pooled and live objects and this component's GameObject, and
 * leaves both collections null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddMoneyEffect : MonoBehaviour 
{
	public GameObject m_Prefab;

	
	/// <summary>
	/// Idle popups, kept hidden and inactive, that Play takes back before it instantiates a new
	/// one.
	/// </summary>
	private Queue<MoneyNum> m_Cache = new Queue<MoneyNum>();
	
	

	/// <summary>
	/// Digit strings indexed by 0 to 9, which TransNumToString uses to build the text.
	/// </summary>
	private string[] m_Nums = new string[]{
		"0",
		"1",
		"2",
		"3",
		"4",
		"5",
		"6",
		"7",
		"8",
		"9"
	};

	
	/// <summary>
	/// 数值飞窜速度
	/// </summary>
	public float m_fSpeed = 20;
	
	/// <summary>
	/// 数值飞行总时间
	/// </summary>
	public float m_fTime = 2;
	
		
	/// <summary>
	/// 正在飞窜的数值队列
	/// </summary>
	private List<MoneyNum> m_Values = new List<MoneyNum>();
	
	void Awake()
	{

	}
	

	
	
	
	void Update()
	{
		// The speed, spd, is in units per second scaled by frame time. At the default 20 and 60
		// fps that is about 0.33 per frame, so the (int) depth step stays 0 unless a frame lasts
		// at least 0.05 s.
		for(int i=0; i<m_Values.Count; i++)
		{
			float spd = m_fSpeed*Time.deltaTime;			
			MoneyNum value = m_Values[i];
			value.fCurrentTime += Time.deltaTime;
			Vector3 pos = value.gameObject.transform.position;
			pos.y +=spd;	
			value.gameObject.transform.position = pos;		
			// Alpha falls linearly from 1 to 0 over m_fTime. With the default 2 s, it is 0.5 after
			// 1 s.
			value.Num.color.a = 1- value.fCurrentTime / m_fTime ;		
			value.Img.color.a = 1- value.fCurrentTime / m_fTime;
			value.Num.depth+=(int)spd;		
			value.Img.depth +=(int)spd;
			
			
			if(value.fCurrentTime > m_fTime)
			{
				m_Values.RemoveAt(i);
				// Steps back so the element that RemoveAt shifted into slot i is not skipped.
				i--;
				Cache(value);
			}
		}
	}
	
	
	public void  Play(int damgeNum, ModelGameObject obj ,Color topCol,Color bottomCol)
	{
		MoneyNum value = null;
		// Pooled objects were deactivated by Cache and must be reactivated; new instances come
		// from m_Prefab and must carry a MoneyNum component.
		if(m_Cache.Count > 0 )
		{
			value = m_Cache.Dequeue();
			value.gameObject.SetActiveRecursively(true);
		}
		else
		{
		    value = ((GameObject)GameObject.Instantiate(m_Prefab)).GetComponent<MoneyNum>();
		}
		Vector3 pos = obj.GObject.transform.position;
		// The popup starts 220 units left of the model. Only the four listed professions get a
		// vertical lift, 200 or 210. Any other profession keeps the model's y.
		pos.x -=220;
		
		if(obj.CMove.Data.Profession == (int)SEED.SEED_PROFESSION.PROFESSION_FENGJIAN)
		{
			pos.y += 200;
		}
		else if(obj.CMove.Data.Profession == (int)SEED.SEED_PROFESSION.PROFESSION_SHENGZHE)
		{
			pos.y += 200;
		}		
		else if(obj.CMove.Data.Profession == (int)SEED.SEED_PROFESSION.PROFESSION_SHUANGDAO)
		{
			pos.y += 210;
		}		
		else if(obj.CMove.Data.Profession == (int)SEED.SEED_PROFESSION.PROFESSION_YAOJING)
		{
			pos.y += 200;
		}
		
		value.gameObject.transform.position = pos;
		value.Num.text = TransNumToString(damgeNum);
		// Depth is reset because Update raised it while this object was last in flight.
		value.Num.depth = 0; 
		value.Img.depth = 0; 
		m_Values.Add(value);
		
		value.gameObject.SetActiveRecursively(true);
		value.Num.visible = true;
		value.Img.visible = true;
	}
	
		
	/// <summary>
	/// Builds the decimal text from the lowest digit up. For 305: "5", then i=30 gives "05", then
	/// i=3 gives "305", and the loop stops at i=0. Expects a non-negative value, since a negative
	/// remainder is not a valid index into m_Nums.
	/// </summary>
	string TransNumToString(int damgeNum)
	{
		string str = m_Nums[damgeNum%10];
		for(int i=damgeNum/10; i!=0; i/=10 )
		{
			str = m_Nums[i%10] + str;
		}
		return str ;
	}	
	
	void Cache(MoneyNum value)
	{
		value.Num.visible = false;
		value.Img.visible = false;
		value.gameObject.SetActiveRecursively(false);
		// The timer is cleared so the next Play starts a full m_fTime flight.
		value.fCurrentTime = 0;		
		m_Cache.Enqueue(value);
	}
	
	/// <summary>
	/// Once this runs, m_Cache and m_Values are null and this component's GameObject is destroyed,
	/// so no further Play or Update work is expected.
	/// </summary>
	public void DestoryAll()
	{
			
		if(m_Cache != null )
		{
			while(m_Cache.Count > 0)
			{
				MoneyNum value = m_Cache.Dequeue();
				if(value != null)
				{
					Object.Destroy(value.gameObject);
					value = null;
				}
				
			}
			m_Cache.Clear();
			m_Cache = null;
		}
		
		if(m_Values != null)
		{
			for(int i=0;i<m_Values.Count;i++)
			{
				MoneyNum value = m_Values[i];
					if(value != null)
				{
					Object.Destroy(value.gameObject);
					value = null;
					m_Values[i] = null;
				}			
			}			
			
			m_Values.Clear();
			m_Values = null;
		}
		Object.Destroy(gameObject);
	}
}
