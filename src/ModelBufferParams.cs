/*
 * Holds one buff's effect id, three parameters, level and time, copied from either of two network
 * message types; both parse methods fill the same six fields and leave IsCheck alone.
 */
using net_protocol;

public class ModelBufferParams
{
    public int EffectId;                 //状态
    public int Param1;                   //参数 当区域类型加载状态的时候，指定加载的相关 状态ID
    public int Param2;                   //参数 当区域类型加载状态的时候，指定加载的相关目标类型 1绑定怪，2绑定主角 ，3绑定队友
    public int Param3;                   //参数 当区域类型加载状态的时候，指定加载的相关 状态生效关键参数 1目标走动 2 受击后
    public int Level;
    public int Time;

    public bool IsCheck = true;          //是否检测

    /// <summary>
    /// A null message leaves every field unchanged, whereas ParseBuffer below has no null check and
    /// needs a non-null buffer.
    /// </summary>
    public void ParsePbBuffer(PBBuffer pbBuffer)
    {
        if (pbBuffer != null)
        {
            EffectId = pbBuffer.Effect_Id;
            Param1 = pbBuffer.Param1;
            Param2 = pbBuffer.Param2;
            Param3 = pbBuffer.Param3;
            Level = pbBuffer.Level;
            Time = pbBuffer.Time;
        }
    }

    public void ParseBuffer(UsBuffer buffer)
    {
        EffectId = buffer.Effect_Id;
        Param1 = buffer.Param1;
        Param2 = buffer.Param2;
        Param3 = buffer.Param3;
        Level = buffer.Level;
        Time = buffer.Time;
    }
}
