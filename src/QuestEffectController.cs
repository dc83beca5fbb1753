using UnityEngine;

/// <summary>
/// The quest accepted/finished animation; it removes itself after m_LifeTime seconds.
/// </summary>
public class QuestEffectController : MonoBehaviour
{
	public float m_LifeTime = 2f;

	private float mTime = 0;

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime >= m_LifeTime)
			Destroy(gameObject);
	}
}
