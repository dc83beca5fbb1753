namespace Games.ItemPart
{
    /// <summary>
    /// Values of the item table's Function column that the code names. 20 and 21 are the
    /// equipment functions that CInventory also tests by number; god powers, gems and runes are
    /// the functions that ItemOperCodeRelation gives their actions (100, 507, 200); 800 (ghosts)
    /// stays unnamed as CItemData uses it.
    /// </summary>
    public enum ItemFunction
    {
        ITEM_OHTER = 0,
        ITEM_STR_TOOL = 20,
        ITEM_STR_EQUIP = 21,
        ITEM_USE_BUFF1 = 40,
        ITEM_USE_BUFF2 = 41,
        ITEM_USE_COMPOSE = 90,
        ITEM_USE_GOD_POWER = 100,
        ITEM_USE_RUNE = 200,
        ITEM_USE_MUL_DROP = 500,
        ITEM_USE_GF_TREASURYMAP = 502,
        LearnSkill = 503,
        ITEM_USE_FUN_MATERIAL = 507,
    }
}
