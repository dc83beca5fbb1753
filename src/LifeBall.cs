/*
 * Flag 0 shows the life_ball_no sprite, and any other value shows life_ball_on.
 */
using UnityEngine;
public class LifeBall : MonoBehaviour
{
	public UISprite SPR_Ball;
	public void SetFlag(int Flag)
	{
		if (Flag == 0)
		{
			SPR_Ball.spriteName = "life_ball_no";
		}
		else
		{
			SPR_Ball.spriteName = "life_ball_on";
		}
	}
}
