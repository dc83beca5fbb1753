// Stand-in for NGUI's SpringPosition: pulls its object towards a target position, faster the stronger the spring, and stops there.
using UnityEngine;

/// <summary>
/// Closes 1 - exp(-strength * delta) of the gap each frame, then snaps to the target and disables
/// itself once within 0.01 of it.
/// </summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;

	void Update()
	{
		float delta = Time.deltaTime;
		if (ignoreTimeScale && Time.timeScale > 0f) delta /= Time.timeScale;
		Transform t = transform;
		Vector3 current = worldSpace ? t.position : t.localPosition;
		Vector3 next = Vector3.Lerp(current, target, 1f - (float)System.Math.Exp(-strength * delta));
		if ((next - target).sqrMagnitude < 0.0001f)
		{
			next = target;
			enabled = false;
		}
		if (worldSpace) t.position = next;
		else t.localPosition = next;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}
}
