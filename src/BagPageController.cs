using UnityEngine;

/// <summary>
/// The pages of the main bag; slot n of the bag is cell n % perPageSize of page n / perPageSize
/// (the cells are named ItemCell00, ItemCell01 ...).
/// </summary>
public class BagPageController : MonoBehaviour
{
    public static readonly int perPageSize = 16;//单页的显示数目
}
