/// <summary>
/// Called once when a ScreenEffect's curve ends.
/// </summary>
public delegate void ScreenEffectTrigger();
