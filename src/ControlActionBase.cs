/*
 * Base for action controls that hold a SceneControl, which is set by property or falls back to
 * SceneControl.mSelf in Start.
 */
using EasyMotion2D;

// 动作框架控制
public class ControlActionBase : ControlBase
{
	protected SceneControl m_sSceneControl;
	public ControlActionBase()
	{
	}

	public SceneControl SceneControl
	{
		set
		{
			m_sSceneControl = value;
		}
	}
	public void Start()
	{
		base.Start();
		if (m_sSceneControl == null)
		{
			m_sSceneControl = global::SceneControl.mSelf;
		}
	}
}
