/*
 * Label and sprite references for a single rank row; there is no behaviour.
 */
using UnityEngine;

public class PVPRankItem : MonoBehaviour
{
    public UILabel name;
    public UILabel level;
    public UILabel fight;
    public UISprite trend;
}
