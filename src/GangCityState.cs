/// <summary>
/// State of a gang territory, as PBGangBattleTerritory.territory_state carries it.
/// </summary>
public enum GangCityState
{
    TERRITORY_STATE_LOCK = 0,
    TERRITORY_STATE_BIDDING_OR_SIGNING = 1,
    TERRITORY_STATE_READY_FOR_BATTLE = 2,
    TERRITORY_STATE_BATTLE = 3,
    TERRITORY_STATE_OCCUPIED = 4,
    TERRITORY_STATE_AUCTION = 5,
    TERRITORY_STATE_READY = 6,
    TERRITORY_STATE_FIGHT = 7,
}
