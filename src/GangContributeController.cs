/*
 * Contribution panel: the player types an amount of money or diamonds, which is sent as a gang
 * donation, and the panel shows the player's money, diamonds, own contribution and the gang's
 * funds. OnEnable wires both buttons and subscribes to the money, diamond and donation-success
 * events, and OnDisable removes those subscriptions. mChooseId and mAmount remember the last
 * donation sent, so ShowSuc can place its tip and add to the shown contribution.
 */
using UnityEngine;

public class GangContributeController : MonoBehaviour {
    public UILabel lblMoney;
    public UILabel lblDimoy;
    public GameObject BtnMoneyCon;
    public GameObject BtnDimoCon;

    public UILabel MyMoney;
    public UILabel MyBlue;
    public UILabel MyContri;
    public UILabel GangMoney;

    public UILabel diamondToContributeRateLabel;

    private int mChooseId;
    private int mAmount;

    void On_DoSetInfo()
    {
        // Leaves the labels unchanged while the gang manager, the current gang or the player's own
        // member record is missing.
        if (Client.gangManager == null || Client.gangManager.CurGang == null||Client.gangManager.Me == null)
        {
            return;
        }
        GangMoney.text = Client.gangManager.CurGang.gang_exp.ToString();
        MyContri.text = Client.gangManager.Me.gang_contribution.ToString();
    }

    void OnEnable()
    {
        // The rate label is written only for rates above 1.
        if (ClientValueConfig.GangScene_DiamondToContributeRate > 1)
        {
            diamondToContributeRateLabel.text = "x " + ClientValueConfig.GangScene_DiamondToContributeRate.ToString();
        }

        Button.SetDelegateToButton(BtnMoneyCon, () =>
        {
            ContributeByMoney();
        });

        Button.SetDelegateToButton(BtnDimoCon, () =>
        {
            ContributeByDimon();
        });

        MyMoney.text = Client.ClientRole.money.ToString();
        MyBlue.text = Client.ClientRole.coin.ToString();
        On_DoSetInfo();

        Singleton<Client>.Instance.MoneyChanged += new Client.OnMoneyChanged(OnFreshMoney);
        Singleton<Client>.Instance.DiamondChanged += new Client.OnDiamondChanged(OnFreshDiamond);

        Singleton<Client>.Instance.GangDonateSuccess += new Client.OnGangDonateSuccess(ShowSuc);
    }
    void ShowSuc()
    {
        GameObject targetShow = null;
        if (mChooseId == 1)
        {
            targetShow = BtnMoneyCon.gameObject;
        }
        else
        {
            targetShow = BtnDimoCon.gameObject;
        }
        Debug.Log("sss"+ mAmount.ToString());

        TextTip.Add(
           "Prefab/UI/TextTip",
            targetShow,
            CDataMgr.GetText(9008),
            Color.green,
            Vector3.zero
       );
        // Adds the remembered amount to the displayed number instead of reloading it from the
        // server.
        MyContri.text = (int.Parse(MyContri.text) + mAmount).ToString();
    }

    void OnFreshMoney()
    {
        MyMoney.text = Client.ClientRole.money.ToString();
    }

    void OnFreshDiamond(int type)
    {
        MyBlue.text = Client.ClientRole.coin.ToString();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.MoneyChanged -= new Client.OnMoneyChanged(OnFreshMoney);
        Singleton<Client>.Instance.DiamondChanged -= new Client.OnDiamondChanged(OnFreshDiamond);
        Singleton<Client>.Instance.GangDonateSuccess -= new Client.OnGangDonateSuccess(ShowSuc);
    }

    void ContributeByMoney()
    {
        if (string.IsNullOrEmpty(lblMoney.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7007), 0);
            return;
        }

        // A non-numeric entry makes int.Parse throw, and the empty catch then skips sending and
        // leaves mAmount and mChooseId as they were.
        try
        {
            // Typed money counts in units of 10000: entering 5 sends 50000 with type 1, and
            // mAmount goes back to 5 for the contribution shown after success.
            mAmount = int.Parse(lblMoney.text) * 10000;
            CClientSendMessage.SendGangDonate(mAmount, 1);
            mChooseId = 1;
            mAmount = mAmount / 10000;
        }
        catch
        {

        }
    }

    void ContributeByDimon()
    {
        if (string.IsNullOrEmpty(lblDimoy.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7007), 0);
            return;
        }

        Debug.Log("%%%%%%%%%%%tradeDimon" + lblDimoy.text + " x " + ClientValueConfig.GangScene_DiamondToContributeRate);

        try
        {
            // Diamonds are multiplied by the configured rate and sent with type 2: 3 diamonds at
            // rate 2 send 6, and mAmount keeps 6.
            mAmount = int.Parse(lblDimoy.text) * ClientValueConfig.GangScene_DiamondToContributeRate;
            CClientSendMessage.SendGangDonate(mAmount, 2);
            mChooseId = 2;
        }
        catch
        {

        }
    }
}
