/*
 * Holds one effect ID and the column index it came from. Value is set later by the owner's Update
 * and shown as effect text plus +value.
 */
namespace Games.ItemPart;
public class ConstantEquipAttribOne
{
	private int m_nEffect;

	private int m_nValue;

	private int m_nParamID;

	public int Effect => m_nEffect;

	public int Value
	{
		get
		{
			return m_nValue;
		}
		set
		{
			m_nValue = value;
		}
	}

	public int ParamID => m_nParamID;

	public ConstantEquipAttribOne(int effect_id, int paramID)
	{
		m_nEffect = effect_id;
		m_nParamID = paramID;
	}

	public string PackDisplayString()
	{
		return string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(Effect), Value);
	}
}
