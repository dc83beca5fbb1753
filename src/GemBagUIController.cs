using UnityEngine;

/// <summary>
/// The gem bag page; its bag type is the gem-inventory section of EBagSection.
/// </summary>
public class GemBagUIController : MonoBehaviour
{
    /// <summary>
    /// Bag type that InventoryFormula.GetBag returns for gem-bag slots.
    /// </summary>
    public static readonly int UIBagEnum = (int)EBagSection.E_BS_GEMINVENTORY;
}
