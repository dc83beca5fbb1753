/*
 * When OnPenUISelect is called, it sends OnClick to mSkillPassive, ignoring a missing receiver.
 */
using UnityEngine;

public class SkillController : MonoBehaviour{
	public GameObject mSkillPassive;

	private void OnPenUISelect()
	{
		mSkillPassive.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
