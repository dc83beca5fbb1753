/*
 * A component with two reposition methods that both return immediately.
 */
using UnityEngine;

public class QuestList : MonoBehaviour
{

    public void Reposition()
    {
    }

    public void RepositionForDailyItem()
    {
    }

}
