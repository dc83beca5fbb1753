/// <summary>
/// Holds one talk entry's type, text, duration, probability and check time as public fields, with
/// no logic.
/// </summary>
public class ModelSpeek : ModelBaseEx
{
    public int Type;
    public string Talk;
    public int Duration;     
    public int Probability;     
    public int Check_Time;  
}
