using UnityEngine;
using EasyMotion2D;

/// <summary>
/// The quest accepted/finished animation; it removes itself after m_LifeTime seconds. Each Play
/// call plays its clip of the prefab's sprite animation and starts the life time again.
/// </summary>
public class QuestEffectController : MonoBehaviour
{
	public float m_LifeTime = 2f;

	private float mTime = 0;
	private string mEffect = string.Empty;

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime >= m_LifeTime)
			Destroy(gameObject);
	}

	void Play(string clip)
	{
		mEffect = clip;
		mTime = 0;
		SpriteAnimation anim = GetComponentInChildren<SpriteAnimation>();
		if (anim != null)
			anim.Play(clip);
	}

	public void PlayAcceptedEffect()
	{
		Play("accepted");
	}

	public void PlayFinishedEffect()
	{
		Play("finished");
	}

	public void PlayDailyAcceptedEffect()
	{
		Play("daily_accepted");
	}

	public void PlayDailyFinishedEffect()
	{
		Play("daily_finished");
	}

	public void PlayLevelUp()
	{
		Play("levelup");
	}
}
