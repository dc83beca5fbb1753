/// <summary>
/// Clicking passes this button's index to the linked FairyPassiveSkillUI.
/// </summary>
public class FairyOutActiveSkill : UnityEngine.MonoBehaviour
    {
        public int index;
        public FairyPassiveSkillUI SkillUI;
        private void OnClick()
        {
            SkillUI.SetIndex(index);
        }
    }
