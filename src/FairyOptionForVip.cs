/*
 * On enable, shows this object when the player's VIP fairy value is at least m_number, and hides
 * it otherwise. For example, with m_number 3, a value of 3 shows it.
 */
using UnityEngine;

public class FairyOptionForVip : MonoBehaviour
{
    public int m_number;
    void Start()
    {
        
    }
    private void OnEnable()
    {
        if (Client.VipMgr.Vip.Fairy >= m_number)
        {
            this.gameObject.SetActiveRecursively(true);
        }
        else
        {
            this.gameObject.SetActiveRecursively(false);
        }
    }

    void Update()
    {
    }
}
