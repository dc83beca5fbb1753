/*
 * Enables or disables a ghost button on the equip event. The collider follows the flag, and the
 * background sprite swaps between the normal and disabled names; each enable starts in the
 * disabled state.
 */
using UnityEngine;

public class GhostUIButtonDisable : MonoBehaviour {

    public UISprite m_BackGround;
    public string m_DisableName;//禁用状态下的名字。
    public string m_NormalName;//正常状态下的名字。

    void Awake()
    {
        Client.Instance.EquipGhost += new Client.OnEquipGhost(DisableButton);
    }

    void OnDestroy()
    {
        Client.Instance.EquipGhost -= new Client.OnEquipGhost(DisableButton);
    }
    
    void OnEnable()
    {
        DisableButton(false);
    }

    void Update()
    {

    }

    public void DisableButton(bool flag)
    {
        collider.enabled = flag;
        //禁用按键，换图片
        if (flag)
        {
            ChangeSprite(m_NormalName);
        }
        else
        {
            ChangeSprite(m_DisableName);
        }
    }

    void ChangeSprite(string name)
    {
        // Assigns only on change, so repeated calls with the same state leave the sprite
        // untouched.
        if (!m_BackGround.spriteName.Equals(name))
        {
            m_BackGround.spriteName = name;
        }
    }
}
