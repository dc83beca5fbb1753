using Xunit;

public class CooldownAndSlotTests
{
    [Fact]
    public void SlotPacksBagAndPlaceAndReadsThemBack()
    {
        int slot = InventoryFormula.MakeSlot(3, 17);
        Assert.Equal(3, InventoryFormula.GetBag(slot));
        Assert.Equal(17, InventoryFormula.GetBagSlot(slot));
        Assert.Equal(int.MaxValue, InventoryFormula.FixStack(-1));
        Assert.Equal(1, InventoryFormula.FixStack(0));
    }

    [Fact]
    public void CooldownDataFillsBothCupsAndOddDataLeavesThemCleared()
    {
        var cd = new SystemCD2();
        cd.Init("30,1,0,60;12,0,0");
        Assert.Equal(30, cd.GetWaterCup(SystemCD2.equip_str).NowML);
        Assert.Equal(60, cd.GetWaterCup(SystemCD2.equip_str).GetFullML());
        Assert.True(cd.GetWaterCup(SystemCD2.equip_str).Forbid);
        Assert.Equal(12, cd.GetWaterCup(SystemCD2.skill_lv_up).GetFullML());
        Assert.Null(cd.GetWaterCup(SystemCD2.type_max));

        cd.Init("30,1,0,60");
        Assert.Equal(0, cd.GetWaterCup(SystemCD2.equip_str).NowML);
    }
}
