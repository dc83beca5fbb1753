/// <summary>
/// Button style argument of the centre tips.
/// </summary>
public enum EGlobeButton
{
    eGlobeButton_Sure = 1,
}
