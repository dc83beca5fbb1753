/*
 * Binds a strengthening page to one bag: it clears the result panel, then loads the bag's list.
 */
using UnityEngine;

public class StrEquipPageMain : MonoBehaviour
{
    public StrEquipListController list;
    public StrEquipResultController result;

    public void SetData(int bag) {
        result.Clear();
        list.OnChoosedBag(bag);
    }

    public void SetAudioData(AudioClip clip) {
        result.item_data_changed = clip;
    }
}
