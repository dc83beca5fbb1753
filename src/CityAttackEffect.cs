/*
 * Keeps this object 220 units above a followed GameObject each LateUpdate and copies one
 * renderer's depth to another; nothing happens until Init supplies them.
 */
using UnityEngine;
using EasyMotion2D;

public class CityAttackEffect : CityObject {
	
	private GameObject Gobject;
	private SpriteRenderer Render;
	private SpriteRenderer AttackRender;
		
	void OnDestroy()
	{
			Gobject = null;
			Render = null;
			AttackRender = null;
	}
	
	public void Init(GameObject go , SpriteRenderer render1 , SpriteRenderer render2)
	{
			Gobject = go;
			Render  = render1;
			AttackRender = render2;
			
	}
	
	void LateUpdate()
	{
			if(Gobject != null)
			{
					float pos_x = Gobject.gameObject.transform.position.x;
					float pos_y = Gobject.gameObject.transform.position.y;
					float pos_z = Gobject.gameObject.transform.position.z;
					
					this.gameObject.transform.position = new Vector3(pos_x , pos_y + 220  , pos_z);
					// Keeps the attack renderer drawn at the followed renderer's depth.
					AttackRender.depth = Render.depth;	
			}	
	}
}
