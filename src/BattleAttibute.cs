/*
 * Holds one PlayerBattleAttr value behind a plain get/set property, without validation.
 */
using net_protocol;

public class BattleAttibute
{
    private PlayerBattleAttr data;

    public PlayerBattleAttr Battle
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }
}
