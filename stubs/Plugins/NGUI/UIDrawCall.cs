// Stand-in for NGUI's UIDrawCall: only its clipping kinds, which panels keep.
public class UIDrawCall
{
	public enum Clipping
	{
		None,
		SoftClip,
	}
}
