/*
 * Clicking reports this option's OptionID to the linked CultivateBtnControl, but only while this
 * component is enabled and a control is assigned.
 */
using UnityEngine;

public class FairyOptionControl : MonoBehaviour
    {
        public CultivateBtnControl CultivateBtn;
        public int OptionID = -1;

        private void OnClick()
        {
            if (enabled && CultivateBtn)
            {
                CultivateBtn.OnOptionChange(this.OptionID);
            }
        }
    }
