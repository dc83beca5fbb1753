/*
 * A payment panel that shows one cell per money_ entry in the downloaded config and starts a
 * purchase for the clicked cell, choosing the native call and its arguments by store and
 * PingTaiType. For PingTaiType 10, 3 and 12 the purchase takes two steps. First, the click asks
 * the server for a charge order. Then the ChargeOrder event, subscribed in Start and removed in
 * OnDestroy, delivers the order to OnChargeOrder, which calls the native buy using the amount
 * saved by the click.
 */
using UnityEngine;

using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

public class miPayUI : MonoBehaviour
{
    private float mPayDollar = 0;
    private float mPayMoney = 0;

    private string pid;

    public GameObject[] m_PayCells;
    public UILabel m_TipsLabel;

    void Start()
    {
        Singleton<Client>.Instance.ChargeOrder += new Client.OnChargeOrder(OnChargeOrder);
    }

    void OnEnable()
    {
        string tip = string.Empty;
        if (CustomPayDownload.gConfig != null)
        {
            // With no config, or a tipstextid of 0, the tips label is left empty.
            int tipID = CustomPayDownload.gConfig.GetInt("tipstextid", 0);
            if (tipID > 0)
            {
                tip = CDataMgr.GetText(tipID);
            }
        }
        m_TipsLabel.text = tip;
        RefreshUI();
    }

    void RefreshUI()
    {
        if(CustomPayDownload.gConfig != null)
        {
            // Every cell is hidden first, then cell i is shown only if money_i exists, so gaps in
            // the indices leave their cells hidden. Without a config, the cells keep their current
            // state.
            for(int j = 0; j < m_PayCells.Length; j++)
            {
                m_PayCells[j].SetActiveRecursively(false);
            }
            for(int i = 0; i < m_PayCells.Length; i++)
            {
                string money = CustomPayDownload.gConfig.GetString("money_" + i, string.Empty);
                if(!string.IsNullOrEmpty(money))
                {
                    m_PayCells[i].SetActiveRecursively(true);
                    UILabel[] labels = m_PayCells[i].GetComponentsInChildren<UILabel>();

                    string str_redcount = CustomPayDownload.gConfig.GetString("redcount_" + i, string.Empty);
                    int iUnitTextID = CustomPayDownload.gConfig.GetInt("moneyunit", 0);

                    // The first two UILabels under the cell hold the red count and the amount.
                    // Unit text is appended only when moneyunit names a text ID above 0.
                    labels[0].text = string.Format("{0}{1}", str_redcount, CDataMgr.GetText(EClientText.E_CT_3073));

                    string strUnitText = string.Empty;
                    if(iUnitTextID > 0)
                    {
                        strUnitText = CDataMgr.GetText(iUnitTextID);
                    }
                    labels[1].text = string.Format("{0}{1}", money, strUnitText);
                }
            }
        }
    }

    void OnDestroy()
    {
        // Removing a new delegate works because delegates to the same method on the same instance
        // compare equal.
        Singleton<Client>.Instance.ChargeOrder -= new Client.OnChargeOrder(OnChargeOrder);
    }

    public void OnBuyBtnClick(int index)
    {
        if (CustomPayDownload.gConfig != null)
        {
            // mPayMoney and pid persist after the click, and OnChargeOrder later reads mPayMoney
            // from the most recent click.
            mPayMoney = CustomPayDownload.gConfig.GetFloat("money_" + index, 0f);
            pid = CustomPayDownload.gConfig.GetString("product_" + index, string.Empty);

            if (GameDefine.IsAppstore()
                || GameDefine.PingTaiType == 20
                || (GameDefine.PingTaiType == 15 && Application.platform == RuntimePlatform.IPhonePlayer))
            {
                Singleton<PlatformCall>.Instance.Call("U3dBuy", pid, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else if (GameDefine.PingTaiType == 10 || GameDefine.PingTaiType == 3 || GameDefine.PingTaiType == 12)
            {
                // A zero or missing amount sends no order request.
                if (mPayMoney > 0f)
                {
                    Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHARGE_ORDER);
                }
            }
            else if (GameDefine.PingTaiType == 17)
            {
                string server = PlayerPrefs.GetInt("lastServerID").ToString();
                string dev = "android";
                Debug.Log("mPayMoney"+mPayMoney);
                // The amount is divided by 10 and formatted with two decimals, so 60 becomes 6.00.
                Singleton<PlatformCall>.Instance.Call("U3dBuy", string.Empty, string.Format("{0:0.00}", mPayMoney / 10), server + "_" + dev + "_" + PlayerPrefs.GetString("arther_user"), GameDefine.GoodsName, "test", "http://pay.game.example/mps/huawei/charging.php",string.Empty);
            }
            else if(GameDefine.PingTaiType == 15 && Application.platform == RuntimePlatform.Android)
            {
                string userName = PlayerPrefs.GetString("arther_user", string.Empty);
                string serverid = PlayerPrefs.GetInt("lastServerID", 0).ToString();
                Debug.Log("BuyID==================" + pid + "||" + userName + "||" + GameDefine.m_GameId.ToString() + "||" + serverid.ToString());
                Singleton<PlatformCall>.Instance.Call("U3dBuy", pid, userName, GameDefine.m_GameId.ToString(), serverid, string.Empty, string.Empty, string.Empty);
            }
            else if (GameDefine.PingTaiType == 24)
            {
                string strRedCount = CustomPayDownload.gConfig.GetString("redcount_" + index, string.Empty);
                Singleton<PlatformCall>.Instance.Call("U3dBuy", pid, mPayMoney.ToString(), strRedCount, PlayerPrefs.GetInt("lastServerID", 0).ToString(), string.Empty, string.Empty, string.Empty);
            }
        }
    }


    void OnChargeOrder(string order)
    {
        // Needs a saved lastServerID and a positive amount. With money 60, the native buy receives
        // 6 as the price and server:android as extra data.
        if(mPayMoney > 0f && PlayerPrefs.HasKey("lastServerID"))
        {
            string server = PlayerPrefs.GetInt("lastServerID").ToString();
            string dev = "android";
            Singleton<PlatformCall>.Instance.Call("U3dBuy", order, (mPayMoney / 10).ToString(), server + ":" + dev, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }
}
