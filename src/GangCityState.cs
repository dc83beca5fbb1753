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
    // The same phases under the names the territory screen's countdowns read them by.
    TERRITORY_STATE_AUCTION = TERRITORY_STATE_BIDDING_OR_SIGNING,
    TERRITORY_STATE_READY = TERRITORY_STATE_READY_FOR_BATTLE,
    TERRITORY_STATE_FIGHT = TERRITORY_STATE_BATTLE,
}
