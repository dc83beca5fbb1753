/// <summary>
/// One gem slot of an equipment: its place, whether it is open, and the gem in it (-1 for none).
/// </summary>
public struct STR_SLOT_INFO
{
	public int slot;
	public bool Open;
	public int ItemID;
}
