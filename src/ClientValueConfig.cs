/// <summary>
/// Holds fixed integer prices, counts and coefficients that the client uses for purchases and
/// upgrades: diamond conversion, stamina purchase tiers, cultivation, gem sockets, runes, the slot
/// machine, arena entries, scene purchases and bag expansion. Each value is a static readonly field
/// set by its initializer, so it cannot be reassigned at run time and is read directly by name. No
/// code here combines the values, so how each coefficient is applied is decided where it is used.
/// </summary>
public static class ClientValueConfig
{
    public static readonly int Dymond2Money_MaxCount    = 500;
    public static readonly int Dymond2Money_Coefficient = 5;

    public static readonly int Angel_Cost           = 475;

    public static readonly int BuyStamina_1to4      = 60;
    public static readonly int BuyStamina_5to8      = 120;
    public static readonly int BuyStamina_9to20     = 245;
    public static readonly int BuyStamina_20more    = 625;

    public static readonly int Cultivate_GoldCost   = 20000;
    public static readonly int Cultivate_Enhance    = 5;
    public static readonly int Cultivate_Platinum   = 295;
    public static readonly int Cultivate_Extreme    = 2895;

    public static readonly int GemMakeHole_First    = 65;
    public static readonly int GemMakeHole_Second   = 135;

    public static readonly int Rune_ActiveCharm         = 55;

    public static readonly int KingsTreasure            = 60;

    public static readonly int TigerMachine_Double      = 25;
    public static readonly int TigerMachine_AddTime     = 25;
    public static readonly int TigerMachine_Coefficient = 50;

    public static readonly int AutoFightCoefficient             = 3;
    public static readonly int BuySceneCoefficient              = 3;
    public static readonly int ResetSkillCDCoefficient          = 3;
    public static readonly int ResetEquipmentCDCoefficient      = 3;
    public static readonly int GangScene_DiamondToContributeRate = 3;

    public static readonly int PVP_AddArenaCount        = 15;

    public static readonly int Bag_MaxCost              = 50;
    public static readonly int Bag_EachCostAdd          = 5;
    public static readonly int Bag_FirstCost            = 5;
}
