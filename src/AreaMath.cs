/*
 * Hit-tests a target point or box against attack areas loaded from CDataMgr.AttackAreas, working
 * in x and y only. loadConfig must run first: it fills the id-to-ModelArea dictionary, and until
 * then getModle returns null and every area test misses. JudgeArea fetches an area by id and picks
 * a test by its Type: 1 is a box placed in front along dir, 2 is a fan, and 3 is a box centred on
 * the origin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AreaMath 
{
	public AreaMath()
	{
	}
	/// <summary>
	/// Only loadConfig fills this, and a repeated id makes Dictionary.Add throw.
	/// </summary>
	private Dictionary<int,ModelArea> m_dModels = new Dictionary<int, ModelArea>();
	/// <summary>
	/// Holds the last model returned, which is checked before the dictionary lookup.
	/// </summary>
	private ModelArea currModle;
	
	//获取模型配置数据
	public void loadConfig()
	{
		if (CDataMgr.AttackAreas != null)
		{
			for (int i = 0; i < CDataMgr.AttackAreas.GetRecordCount(); i++)
			{
				WDBSheetLine line = CDataMgr.AttackAreas.GetDataByNumber(i);
				if (line != null)
				{
					ModelArea modle = new ModelArea();
					modle.LoadConfig(CDataMgr.AttackAreas, line);
					m_dModels.Add(modle.Id, modle);
				}
			}
		}
	}
	
	public ModelArea getModle(int id)
	{
		// Ids of zero or below, and ids that were never loaded, give null.
		if (id > 0)
		{
			if (currModle != null && currModle.Id == id)
			{
				return currModle;
			}
			else if (m_dModels.ContainsKey(id))
			{
				currModle = m_dModels[id];
				return currModle;
			}
		}
		return null;
	}

	// 判断点是否在区域范围中 dir>=0表示方向向右
	public bool JudgeArea(int id, int dir, Vector3 center, Vector3 target, float targetWidth, float targetHeight)
	{
		ModelArea info = getModle(id);
		if (info != null)
		{
			Vector3 target1 = target;
			// Moves the target up by half its height, so a target given by its bottom is tested at
			// its middle.
			target1.y += targetHeight / 2;
			switch (info.Type)
			{
				// The type 1 box reaches Width along dir, so its centre moves by Width/2; with
				// Width 4, center.x 10 and dir 1 it spans x 10 to 14.
				case 1:
					if (dir >= 0)
					{
						center.x += info.Width / 2;
					}
					else
					{
						center.x -= info.Width/2;
					}
					return JudgeRectangleIntersect(center, info.Width, info.Height, target1, targetWidth, targetHeight);
				case 2:
					return JudgeRoundIntersect(dir, center, info.Radius, info.Angle, target1, targetWidth, targetHeight);
				case 3:
					// For type 3, Width and Height act as half-sizes and are doubled into full
					// sizes, as JudgeCenterRectangle reads them.
					return JudgeRectangleIntersect(center, info.Width * 2, info.Height * 2, target1, targetWidth, targetHeight);
			}
		}
		// Types other than 1 to 3 count as a miss.
		return false;
	}
	
	public bool JudgeRectangle(ModelArea modle,int dir,Vector3 center, Vector3 target)
	{
		if (modle != null && modle.Type == 1)
		{
			return JudgeRectangle(modle.Width,modle.Height,dir,center,target);
		}
		return false;
	}
	
	public bool JudgeCenterRectangle(ModelArea modle,Vector3 center, Vector3 target)
	{
		if (modle != null && modle.Type == 3)
		{
			return JudgeCenterRectangle(modle.Width,modle.Height,center,target);
		}
		return false;
	}
	
	public bool JudgeRectangleIntersect(Vector3 center, float centerWidth, float centerHeight, Vector3 targetCenter, float targetWidth, float targetHeight)
	{
		if (centerWidth >= 0 && centerHeight >= 0 && targetWidth >= 0 && targetHeight >= 0)
		{
			float disX = Mathf.Abs(targetCenter.x - center.x);
			float disY = Mathf.Abs(targetCenter.y - center.y);
			// Boxes overlap when each axis distance is at most the sum of the half-sizes, and
			// touching edges count: centres 3 apart with widths 2 and 4 give 3 <= 1 + 2, a hit.
			if (disX <= centerWidth / 2 + targetWidth / 2 && disY <= centerHeight / 2 + targetHeight / 2)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool JudgeRoundIntersect(int roundDir, Vector3 roundCenter, float radius, float angle, Vector3 targetCenter, float targetWidth, float targetHeight)
	{
		if (radius >= 0 && targetWidth >= 0 && targetHeight >= 0 && angle >= 0)
		{
			// rx is the target's edge farther along the facing direction.
			float rx = targetCenter.x + targetWidth / 2;
			if (roundDir < 0)
			{
				rx = targetCenter.x - targetWidth / 2;
			}
			// Only targets whose facing-side edge lies in front of the fan origin along x pass;
			// otherwise the fan is a miss.
			if ((roundDir >= 0 && roundCenter.x < rx) || (roundDir < 0 && roundCenter.x > rx))
			{
				// height is the fan's half-spread at the distance to rx: distance 4 with Angle 90
				// gives 4 * tan 45° = 4.
				float height = Mathf.Abs(rx - roundCenter.x) * Mathf.Tan(Mathf.Deg2Rad * angle / 2);
				float disX = Mathf.Abs(targetCenter.x - roundCenter.x);
				float disY = Mathf.Abs(targetCenter.y - roundCenter.y);
				if (disX <= radius / 2 + targetWidth / 2 && disY <= height + targetHeight / 2)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public bool JudgeRectangle(float width, float height, int dir,Vector3 center, Vector3 target)
	{
		// The box starts at center, runs width along dir and is centred on y, with inclusive
		// bounds.
		if (target.y >= center.y - height / 2 && target.y <= center.y + height / 2)
		{
			if (dir >= 0)
			{
				if (target.x >= center.x && target.x <= center.x + width)
				{
					return true;
				}
			}
			else
			{
				if (target.x <= center.x && target.x >= center.x - width)
				{
					return true;
				}
			}
		}
		return false;
	} 
	
	public static bool JudgeBottomCenterRectangle(float width, float height, Vector3 center, Vector3 target)
	{
		// center is the middle of the bottom edge.
		if (target.y >= (center.y) && target.y <= (center.y + height) && target.x >= (center.x - width / 2) && target.x <= (center.x + width / 2) )
		{
			return true;
		}
		return false;
	}
	
	public bool JudgeCenterRectangle(float width, float height,Vector3 center, Vector3 target)
    {
		// Here width and height are half-sizes.
		if (target.x >= center.x - width && target.x <= center.x + width
			&& target.y >= center.y - height && target.y <= center.y + height)
		{
			return true;
		}
		return false;
	}
	
	public bool JudgeRound(ModelArea modle, float dir, Vector3 center, Vector3 target)
	{
		if (modle != null && modle.Type == 2)
		{
			float xDisX = target.x - center.x;
			float xDisY = target.y - center.y;
			if (xDisX * xDisX + xDisY * xDisY <= modle.Radius * modle.Radius)
			{
				if (modle.Angle >= 360)
				{
					return true;
				}
				// A target level with the center passes when it is not behind the facing
				// direction.
				if (target.y == center.y && xDisX * dir >= 0)
				{
					return true;
				}
				// Multiplying x by dir turns the facing side into +x, so atan2 gives the angle
				// from the facing line: dir -1 with offset (-3, 3) gives 45°, which passes when
				// Angle >= 90.
				xDisX *= dir;
				float xAng = Mathf.Atan2(xDisY, xDisX) * (180 / Mathf.PI);
				if (xAng >= modle.Angle / 2 * -1 && xAng <= modle.Angle / 2)// (角度*-1)=<f(x,y)<=（角度）
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public static float getDis(Vector3 v1, Vector3 v2)
	{
		// Uses only x and y; z is ignored.
		return Mathf.Sqrt((v2.x - v1.x)*(v2.x - v1.x) + (v2.y - v1.y)*(v2.y - v1.y));
	}
}
