/*
 * Keeps a Coin widget showing the role's red diamond amount. The amount is set once in Awake and
 * again whenever the client's DiamondChanged event reports the red type; blue changes are ignored.
 */
using UnityEngine;

public class RoleCoinAndMoney : MonoBehaviour {
    public Coin m_RedDymondWidget;

    void Awake()
    {
        Singleton<Client>.Instance.DiamondChanged += OnDiamondChanged;

        SetRedCoin();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DiamondChanged -= OnDiamondChanged;
    }

    void SetRedCoin()
    {
        // Without a role the widget keeps its current value.
        if (Client.ClientRole != null)
        {
            m_RedDymondWidget.Money = Client.RedDiamond;    
        }        
    }

    void OnDiamondChanged( int type)
    {
        switch ((EDiamondTypes)type)
        {
            case EDiamondTypes.E_DIAMOND_RED:
                SetRedCoin();
                break;
            case EDiamondTypes.E_DIAMOND_BLUE:
                break;
        }
    }
}
