/*
 * Click handler that loads a scene through the client, either async or not, with the given client
 * state. If both a screen effect and an asset are set, the load runs when the effect fires its
 * trigger. Otherwise it loads at once.
 */
using UnityEngine;



public class OpenLevel : MonoBehaviour
{
	public bool async;
	public string levelName;
	public EClientState state;
	
	public ScreenEffect m_ScreenEffect;
	public ScreenEffectAsset m_ScreenEffectAsset;
	
	void OnClick()
	{
		if (m_ScreenEffect != null && m_ScreenEffectAsset != null)
		{
			m_ScreenEffect.m_Asset = m_ScreenEffectAsset;
			m_ScreenEffect.Apply(new ScreenEffectTrigger(LoadLevel));
		}
		else
		{	
			LoadLevel();
		}
	}
	
	void LoadLevel()
	{
		// An empty or null level name makes the click do nothing beyond any effect.
		if (!string.IsNullOrEmpty(levelName))
		{
			if (async)
			{
				Singleton<Client>.Instance.AsyncLoadLevel(levelName, state);
			}
			else
			{
				Singleton<Client>.Instance.LoadLevel(levelName, state);
			}
			// Called after the load request, so assets the old screen no longer uses can be
			// released.
			Resources.UnloadUnusedAssets();
		}
	}
}
