using UnityEngine;

/// <summary>
/// The quest accepted/finished animation; it removes itself after m_LifeTime seconds.
/// </summary>
public class QuestEffectController : MonoBehaviour
{
	public float m_LifeTime = 2f;

	void Start()
	{
		Destroy(gameObject, m_LifeTime);
	}
}
