/// <summary>
/// A screen that shows an equipment bag through an EquipPartController: it hands over its item
/// and craft cells and draws or clears the avatar part of an equipped item.
/// </summary>
public interface IEquipPartOwner
{
    ItemCell[] GetItemCells();
    EquipDeCraftCellController[] GetCraftCells();
    void SetEquipAvatar(CItem equip);
    void ClearEquipAvator(int partID);
}
