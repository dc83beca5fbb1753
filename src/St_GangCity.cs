/// <summary>
/// One gang territory as GangCityManager.Init reads it from the GangTower table.
/// </summary>
public class St_GangCity
{
    public int cityId;
    public string cityName;
    public int unLockLevel;
    public string icon_UnActive;
    public string icon_Active;
    public int pos_X;
    public int pos_Y;
    public int cityLevel;
    public string dendfit;
    public string bidTimeDec;
    public int cityMoney;
    /// <summary>Hour plus Minute of the table, read by GangCityUI as minutes since midnight.</summary>
    public int cityAcStopTime;
    public int readTime;
    public float cityAuMoneyLv;
}
