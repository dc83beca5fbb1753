using UnityEngine;

/// <summary>
/// Holds the award label for a single cell. This component sets no text of its own.
/// </summary>
public class GhostAccretaAwardCellController : MonoBehaviour
{
    public UILabel Lbl_award;
    // Use this for initialization
    void Start ()
    {
    }
}
