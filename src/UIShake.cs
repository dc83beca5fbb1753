using UnityEngine;

/// <summary>
/// Shakes this object around its place for m_Time seconds, m_Range units at most.
/// </summary>
public class UIShake : MonoBehaviour
{
	public float m_Time = 0.3f;
	public float m_Range = 5f;
	private float mLeft = 0;
	private Vector3 mOrigin;

	public void Shake()
	{
		if (mLeft <= 0)
			mOrigin = transform.localPosition;
		mLeft = m_Time;
	}

	void Update()
	{
		if (mLeft <= 0)
			return;
		mLeft -= Time.deltaTime;
		if (mLeft <= 0)
		{
			transform.localPosition = mOrigin;
			return;
		}
		transform.localPosition = mOrigin + new Vector3(Random.Range(-m_Range, m_Range), Random.Range(-m_Range, m_Range), 0);
	}
}
