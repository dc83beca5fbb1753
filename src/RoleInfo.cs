using UnityEngine;

/// <summary>
/// Holds only texture fields; SetBlood and SetExp have empty bodies, so calling them changes
/// nothing.
/// </summary>
public class RoleInfo : MonoBehaviour
{
    //游戏界面角色信息背景
    public Texture m_BackGround = null;

    //角色的头像
    public Texture m_RoleImg = null;

    //血条
    public Texture m_BloodBar = null;

    //经验条
    public Texture m_ExpBar = null;
    // Use this for initialization
    void Start()
    {

    }

    //改变血条
    public void SetBlood()
    {

    }

    //改变经验条
    public void SetExp()
    {

    }
}
