/*
 * Plays the assigned clip once on Start, at the game's effect volume.
 */
using UnityEngine;

public class GemMergeUIAnim : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1;
    // Use this for initialization
    void Start()
    {
        NGUITools.PlaySound(audioClip, Helper.GetMusicEffectVal());
    }
}
