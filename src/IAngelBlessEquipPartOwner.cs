/// <summary>
/// The bless screen that an AngelBelssEquipPart shows its equipped god powers on.
/// </summary>
public interface IAngelBlessEquipPartOwner
{
    void SetEquipAvatar(CItem equip);
    void ClearEquipAvator(int partID);
}
