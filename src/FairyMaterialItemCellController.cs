/*
 * Shows one required material: its icon, its colored item name with owned and required counts, and
 * its description. It also remembers the item ID and required count so FairyHeartUI can find and
 * refresh the cell later. OnSetData simply forwards to ResetData.
 */
using UnityEngine;

    public class FairyMaterialItemCellController : MonoBehaviour
    {
        public UISprite icon;
        public UILabel desc_1;
        public UILabel desc_2;

        /// <summary>
        /// Both stay -1 until the first ResetData call, so no real item ID matches an unused cell.
        /// </summary>
        private int itemid = -1;
        private int itemMaxCount = -1;

        #region Get Method
        public int GetID()
        {
            return itemid;
        }

        public int GetMaxCount()
        {
            return itemMaxCount;
        }
        #endregion Get Method

        public void OnSetData(CItemProto item, int currentCount, int maxCount)
        {
            this.ResetData(item, currentCount, maxCount);
        }

        public void ResetData(CItemProto item, int currentCount, int maxCount)
        {
            itemid = item.GetID();
            itemMaxCount = maxCount;

            icon.spriteName = item.GetIcon();
            if (currentCount >= maxCount)
			{
				desc_1.text = string.Format("{0}   {1:d}/{2:d}", item.GetColorName(), currentCount, maxCount);
			}
			else
			{
				// An owned count below the required count is wrapped in red markup; for example,
				// owning 2 of 5 shows the 2 in red.
				desc_1.text = string.Format("{0}   [ff0000]{1:d}[-]/{2:d}", item.GetColorName(), currentCount, maxCount);
			}
			
			desc_2.text = item.GetDesc();
        }
    }
