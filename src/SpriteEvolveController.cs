/*
 * Runs the fairy evolve window, reading quality, success rate, avatar, hunger bar, food cells and
 * evolve button text from the client's current fairy. RefreshUI rebuilds everything on enable and
 * after each stirps, feed, advance and advance-probability response, with the handlers subscribed
 * from Awake until OnDestroy. Food cells are rebuilt under m_DragTarget from the feed items in the
 * main bag, then padded with empty cells. The evolve and wish actions first check level, hunger or
 * coin, then open the race choice window or send a request.
 */
using UnityEngine;

public class SpriteEvolveController : MonoBehaviour
{
    public UILabel m_LabelWishRate;
    public UILabel m_LabelSuccesRate;

    public GameObject m_DragTarget;
    public GameObject m_EvolveChooseGO;
    public GameObject m_EvolveBtnGO;

    public GameObject sprite_avatar;             //  精灵的头像
    public UISlider hungerBar;                    //  饥饿度
    public UILabel hungerLabel;                  //  饥饿度

    public float m_FoodCellWidth;   //  食物item宽度
    public float m_FoodCellSpace;   //  食物item间距
    public float m_firstCell_X = -150f;     //  第一个食物在左边的位置
    public int m_DefaultCount = 4;//  默认食物框个数
    public Vector3 default_food_controller_position;

    public UILabel m_LabelQuality;              //  品质
    public UILabel m_LabelSuccessRate;      //  突破成功几率

    //  精灵生成的食物item个数
    private int m_FoodCellCount = 0;
    private int m_curFoodCount = 0;

    void Awake() {
        Singleton<Client>.Instance.SpriteStirpsResp += OnSpriteStirpsResp;
        Singleton<Client>.Instance.SpriteFeedResp += OnSpriteFeedResp;
        Singleton<Client>.Instance.SpriteAdvanceResp += OnSpriteAdvanceResp;
        Singleton<Client>.Instance.SpriteAdvanceProResp += OnSpriteAdvanceProResp;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SpriteStirpsResp -= OnSpriteStirpsResp;
        Singleton<Client>.Instance.SpriteFeedResp -= OnSpriteFeedResp;
        Singleton<Client>.Instance.SpriteAdvanceResp -= OnSpriteAdvanceResp;
        Singleton<Client>.Instance.SpriteAdvanceProResp -= OnSpriteAdvanceProResp;
    }

    void OnEnable()
    {

        RefreshUI();
        
    }

    private void RefreshUI()
    {
        //  当前自己的精灵
        CFairy mFairy = Client.FairyMgr.GetFairy();
        // With no fairy nothing is refreshed; the helpers called below read the fairy without
        // checking it.
        if (mFairy == null)
            return;

        //  品质
        m_LabelQuality.text = mFairy.Type;

        //  成功几率
        float 几率 = ((float)mFairy.LevelUpProbability + mFairy.AdvPro) / 10000.0f * 100;
        // The probability sum is divided by 10000 and scaled to a percentage, so 3000 plus 500
        // gives 35. Anything above 100 is capped, and the value is cut to an integer for display.
        几率 = (几率 > 100.0f) ? 100.0f : 几率;
        m_LabelSuccesRate.text = string.Format("{0:d}%", (int)几率); ;
        RefreshAvatar();
        RefreshHungerSlider();
        RefreshFood();
        RefreshEvolveButton();

    }

    //  刷新突破按钮的
    private void RefreshEvolveButton()
    {
        //  当前自己的精灵
        CFairy mFairy = Client.FairyMgr.GetFairy();
        // The button text depends on whether the fairy has the minimum level ID; nothing changes
        // if the button has no label.
        UILabel txtBtnEvolve = m_EvolveBtnGO.GetComponentInChildren<UILabel>();
        if (txtBtnEvolve == null)
            return;

        //  如果是1级1阶
        if(mFairy.ID == CFairy.MinLevelID)
        {
            txtBtnEvolve.text = CDataMgr.GetText(6305);
            
        }else
        {
            //  如果对方不是，1级1阶就显示
            txtBtnEvolve.text = CDataMgr.GetText(6304);
        }
    }

    //  刷新图片
    private void RefreshAvatar()
    {
        if (sprite_avatar != null)//  显示图标
            sprite_avatar.SetActiveRecursively(true);

        CFairy.RefreshFairyAvatar(sprite_avatar);

    }

    //  刷新进度条
    private void RefreshHungerSlider() {

        //  当前自己的精灵
        CFairy mFairy = Client.FairyMgr.GetFairy();

        // A need of -1 shows as 0. The bar is HungerDegree divided by the need, so 30 of 120 gives
        // 0.25, and it stays empty unless the need is positive.
        long needFood = (mFairy.NeedFoodForNextLV == -1) ? 0 : mFairy.NeedFoodForNextLV;

        if (mFairy.NeedFoodForNextLV > 0)
        {
            hungerBar.sliderValue = (float)mFairy.HungerDegree / (float)needFood;

        }else
        {
            hungerBar.sliderValue =  0;
        }
        hungerLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_6303),mFairy.HungerDegree, needFood);

    }

    //  突破需要等级，和饥饿度不够
    private bool CanLevelUp()
    {

        //  当前自己的精灵
        CFairy mFairy = Client.FairyMgr.GetFairy();

        string text = string.Empty;
        // Level and hunger are checked separately; when both fail, the hunger text replaces the
        // level text, so only one hint is shown.
        if (mFairy.Level < mFairy.NeedLevelForNextStirps)
        {

            if(mFairy.ID == CFairy.MinLevelID)
            {
                text = string.Format(CDataMgr.GetText(6306), mFairy.NeedLevelForNextStirps);
            }else
            {
                text = string.Format(CDataMgr.GetText(6300), mFairy.NeedLevelForNextStirps);
            }
        }

        if (mFairy.HungerDegree < mFairy.NeedFoodForNextLV)
        {
            text = string.Format(CDataMgr.GetText(6301));
        }

        // Any text blocks the evolve: it is shown as a centre hint and false is returned.
        if (!string.IsNullOrEmpty(text))
        {
            Client.DoTishiCentre(0, text, 1);
            return false;
        }

        return true;
    }

    //  删除所有食物Item
    private void RemoveAllFoodCell()
    {
        if (m_DragTarget == null)
            return;

        // This clears the cells and the count that positions new ones; the container goes back to
        // its default position with its spring motion stopped.
        NGUITools.RemoveChild(m_DragTarget.transform);
        m_FoodCellCount = 0;
        
        var pos = this.m_DragTarget.GetComponent<SpringPosition>();
        if (pos != null) {

            pos.enabled = false;
        }

        this.m_DragTarget.transform.localPosition = default_food_controller_position;
    }

    private ItemCell AddFoodCell()
    {
        //  添加一个Item
        GameObject cell = (GameObject)Resources.Load("Prefab/UI/SpriteFoodCell", typeof(GameObject));
        GameObject o = NGUITools.AddChild(m_DragTarget, cell);

        Vector3 vScae = o.transform.localScale;
        vScae.Set(1.0f, 1.0f, 1.0f);
        o.transform.localScale = vScae;


        //  设置Item的位置
        Vector3 up = o.transform.localPosition;
        up.y = 0;
        // Cells run left to right in creation order: with first x -150, width 80 and space 20, the
        // third cell (count 2) sits at 50.
        up.x = m_firstCell_X + (m_FoodCellWidth + m_FoodCellSpace) * m_FoodCellCount;
        up.z = 0;
        o.transform.localPosition = up;

        UIDragObject drag = o.GetComponent<UIDragObject>();
        // Dragging a cell moves the whole food container.
        drag.target = m_DragTarget.transform;

        m_FoodCellCount++;

        ItemCell itemCell = (ItemCell)o.GetComponent<ItemCell>();

        return itemCell;
    }

    //  把食物放到UI的表格里
    private void RefreshFood()
    {
        //  移除
        RemoveAllFoodCell();

        CContainer a = Client.Inventory.GetMainBag();

        // Every bag slot is scanned; empty slots are skipped and only items with the feed function
        // get a cell.
        for (int i = 0; i < a.GetCapability(); ++i)
        {
            //检查物品是否为空
            CItem cangwei = a.LookItem(i);
            if (cangwei == null)
                continue;

            //  如果是食物
            if ((int)ItemTableConst.Function.SPRITE_FEED == cangwei.GetFunction())
            {

                //  添加一个Item
                ItemCell itemCell = AddFoodCell();

                //  克隆一个物品
                CItem itemCopy = cangwei.Clone();
                itemCopy.InFairy = true;          //  标志位，使用食物时，特别处理
                itemCell.SetItem(itemCopy);
            }

        }

        //  添加空的位置
        for (int i = (m_DefaultCount - m_FoodCellCount); i >= (0 + 1); --i)
        {

            // Empty cells pad the total up to m_DefaultCount, so 4 by default and 1 food cell add
            // three; none are added once food fills it.
            ItemCell itemCell = AddFoodCell();
            itemCell.SetItem(null);
        }
    }

    //  请它吃愿望之书
    private void OnUseWish()
    {
        CFairy curFairy = Client.FairyMgr.GetFairy();

        //  是否是初始化精灵
        if (curFairy.ID == CFairy.MinLevelID)
        {

            // A fairy with the minimum level ID cannot use the wish book, so a hint is shown
            // instead.
            string text = CDataMgr.GetText(6307);

            //  显示提示信息
            Client.DoTishiCentre(0, text, 1);
            return;
        }

        //  钱不够
        int iCost = Singleton<CPlayerConfig>.Instance.GetInt("SpriteAdvanceProCost");
        // Coin is compared with the configured cost before the confirm box; the request is sent
        // only when the player confirms.
        if (Client.ClientRole.coin >= iCost)
        {
            MessageBox mb = new MessageBox();
            mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_6116), iCost), gameObject
                , () =>
                {


                    CClientSendMessage.SendSpriteAdvancePro(curFairy.ID);


                }, null);
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
        }
    }

    //  请它进化
    private void OnEvolveClick()
    {

        // CanLevelUp already shows the hint, so a failed check just returns.
        if(!CanLevelUp())
        {
            return;
        }

        //  当前自己的精灵
        CFairy curFairy = Client.FairyMgr.GetFairy();
        if(curFairy.ID == CFairy.MinLevelID)
        {
            // A fairy with the minimum level ID first picks a race in the choose window, which
            // sends its own request; other fairies send the advance request here.
            m_EvolveChooseGO.SetActiveRecursively(true);
        }else
        {
            CClientSendMessage.SendSpriteAdvance(curFairy.ID);
            
        }
    }

    //  进阶请求的返回
    private void OnSpriteStirpsResp()
    {
        // Each server response rebuilds the whole window from the current fairy and bag.
        RefreshUI();
    }

    //  喂食品的返回
    private void OnSpriteFeedResp()
    {
        RefreshUI();

    }

    //精灵突破的返回
    private void OnSpriteAdvanceResp(int spriteid)
    {

        RefreshUI();
    }

    //  精灵突破成功率
    private void OnSpriteAdvanceProResp()
    {
        RefreshUI();

    }

}
