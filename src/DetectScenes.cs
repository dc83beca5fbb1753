/*
 * Counts the enemy models in SceneControl.mSelf.EnemyGamObjs whose Visible flag is set.
 */
using UnityEngine;

public class DetectScenes : MonoBehaviour
{
    int GetActiveMomster()
    {
        int count = 0;
        foreach( ModelGameObject obj in SceneControl.mSelf.EnemyGamObjs.Values)
        {
            if( obj.Visible)
            {
                count++;
            }
        }
        return count;
    }

	void OnGUI () {
	}
}
