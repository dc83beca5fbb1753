using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The battle rules that run on the client, as the game's fighter components compute them.</summary>
public class BattleRuleTests
{
    static ModelPlayer Fighter(int profession)
    {
        ModelPlayer data = new ModelPlayer();
        data.Profession = profession;
        data.Physics_Attack = 50;
        data.Magic_Attack = 80;
        data.Stunt_Attack = 100;
        data.Physics_Defence = 10;
        data.Magic_Defence = 20;
        data.Stunt_Defence = 30;
        return data;
    }

    static float Damage(AttackControl attack, int type)
    {
        MethodInfo get = typeof(AttackControl).GetMethod("GetDamage", BindingFlags.NonPublic | BindingFlags.Instance);
        return (float)get.Invoke(attack, new object[] { type });
    }

    [Fact]
    public void AttackDamageTakesTheProfessionsAttackAndAddsHalfOfItToAStunt()
    {
        AttackControl attack = new GameObject("attacker").AddComponent<AttackControl>();
        attack.Data = Fighter(1);
        attack.m_fStuntPer = 0.2f;
        Assert.Equal(50f, Damage(attack, 1));
        Assert.Equal(100f * 1.2f + 50f * 0.5f, Damage(attack, 3));
        attack.Data = Fighter(2);
        Assert.Equal(80f, Damage(attack, 1));
        Assert.Equal(100f * 1.2f + 80f * 0.5f, Damage(attack, 3));
    }

    [Fact]
    public void DefenceIsPhysicalMagicalOrOneAndAHalfTimesTheStuntDefence()
    {
        UnderAttackControl under = new GameObject("target").AddComponent<UnderAttackControl>();
        under.Data = Fighter(1);
        Assert.Equal(10f, under.GetDefence(1));
        Assert.Equal(20f, under.GetDefence(2));
        Assert.Equal(45f, under.GetDefence(3));
    }

    [Fact]
    public void UnderTypeEffectFollowsTheTargetsUnderTypeTheAttackTypeAndTheNoEffectFlag()
    {
        UnderAttackControl under = new GameObject("target").AddComponent<UnderAttackControl>();
        under.Data = Fighter(1);
        under.Data.Under_Type = 0;
        Assert.False(under.GetUnderTypeAffect(1));
        under.Data.Under_Type = 1;
        Assert.True(under.GetUnderTypeAffect(1));
        Assert.False(under.GetUnderTypeAffect(3));
        under.m_bUnderAttackNoEffect = true;
        Assert.True(under.GetUnderTypeAffect(3));
    }
}
