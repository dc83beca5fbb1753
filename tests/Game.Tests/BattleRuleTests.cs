using System;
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
        UnityEngine.Object.DestroyImmediate(attack.gameObject);
    }

    /// <summary>A target outside a battle scene: kept inactive, as it wakes only in the scene the program gives it.</summary>
    static UnderAttackControl Target()
    {
        GameObject target = new GameObject("target");
        target.SetActive(false);
        return target.AddComponent<UnderAttackControl>();
    }

    [Fact]
    public void DefenceIsPhysicalMagicalOrOneAndAHalfTimesTheStuntDefence()
    {
        UnderAttackControl under = Target();
        under.Data = Fighter(1);
        Assert.Equal(10f, under.GetDefence(1));
        Assert.Equal(20f, under.GetDefence(2));
        Assert.Equal(45f, under.GetDefence(3));
        UnityEngine.Object.DestroyImmediate(under.gameObject);
    }

    [Fact]
    public void UnderTypeEffectFollowsTheTargetsUnderTypeTheAttackTypeAndTheNoEffectFlag()
    {
        UnderAttackControl under = Target();
        under.Data = Fighter(1);
        under.Data.Under_Type = 0;
        Assert.False(under.GetUnderTypeAffect(1));
        under.Data.Under_Type = 1;
        Assert.True(under.GetUnderTypeAffect(1));
        Assert.False(under.GetUnderTypeAffect(3));
        under.m_bUnderAttackNoEffect = true;
        Assert.True(under.GetUnderTypeAffect(3));
        UnityEngine.Object.DestroyImmediate(under.gameObject);
    }

    [Fact]
    public void AStageMonsterLosesTheHitLessItsDefenceAtLeastTheMinimumWithSpreadFromAKnownAttackerAndMoreOnACritical()
    {
        SceneJobTests.InScenes(delegate
        {
            BattleHero();
            UnderAttackControl monster = null;
            Assert.True(Harness.Pump(delegate
            {
                // The stage's first monsters wait in the scene's pool (hidden) until their wave.
                foreach (MonsterAIControl ai in Resources.FindObjectsOfTypeAll(typeof(MonsterAIControl))) monster = ai.GetComponent<UnderAttackControl>();
                return monster != null;
            }));
            monster.Data.Physics_Defence = 10;
            monster.Life = 1000;
            monster.UnderAttack(0, 1, false, 50, 1, 5, 1, 0, 0, 0, false, null);
            Assert.Equal(960, monster.Life);
            monster.UnderAttack(0, 1, false, 12, 1, 5, 1, 0, 0, 0, false, null);
            Assert.Equal(955, monster.Life);
            monster.UnderAttack(0, 1, true, 50, 1, 5, 1, 0, 0, 0, false, null);
            Assert.Equal(885, monster.Life);
            // From the hero (a fighter of the scene) the hit is spread by 0.95 to 1.05.
            monster.UnderAttack(Client.ClientRole.role_id, 1, false, 50, 1, 5, 1, 0, 0, 0, false, null);
            Assert.InRange(885 - monster.Life, 38, 42);
        });
    }

    [Fact]
    public void AFightLeftWhileTheDeadHerosMarkBlinksRunsNoMoreFramesOfItsScene()
    {
        SceneJobTests.InScenes(delegate
        {
            BattleHero();
            SceneControl scene = SceneControl.mSelf;
            Assert.True(Harness.Pump(() => scene.m_bBegin, 10f));
            // A dead PvP hero's mark blinks (UIPlayerInfo.Death); the fight's end leaves the scene, whose teardown
            // (SceneControl.SceneDestroy) takes the mark away: the scene's next frame is the load's.
            scene.UIRoleInfo.Death(1f);
            System.IO.TextWriter err = Console.Error;
            System.IO.StringWriter log = new System.IO.StringWriter();
            Console.SetError(log);
            try
            {
                Singleton<Client>.Instance.AsyncLoadLevel("PvPUI", EClientState.E_CS_PVPUI);
                Harness.Pump(() => false, 0.5f);
            }
            finally
            {
                Console.SetError(err);
            }
            Assert.DoesNotContain("Exception", log.ToString());
        });
    }

    /// <summary>Enters stage 1001 from the loaded town and returns the hero of the battle scene.</summary>
    static GameObject BattleHero()
    {
        Harness.EnterWorld();
        SceneJobTests.Loaded<CityControl>();
        Client.CurrentScene.ID = 1001;
        Assert.True(CClientSendMessage.SendEnterScene(1001));
        SceneControl scene = SceneJobTests.Loaded<SceneControl>();
        ModelGameObject hero = null;
        Assert.True(Harness.Pump(() => (hero = scene.GetGameObject(Client.ClientRole.role_id)) != null && hero.GObject != null));
        return hero.GObject;
    }

    [Fact]
    public void AnAttackAndDefenceBuffAddsItsValueTimesItsLevelAndTakesItBackWhenItsServerTimeRunsOut()
    {
        SceneJobTests.InScenes(delegate
        {
            GameObject hero = BattleHero();
            BufferControl buffers = hero.GetComponent<BufferControl>();
            ModelPlayer data = hero.GetComponent<ComAttackControl>().Data;
            int attack = data.AddedPhysics_Attack, defence = hero.GetComponent<UnderAttackControl>().Data.AddedPhysics_Defence;
            // Buffer 603: effects 50 (attack) and 60 (defence), 10 a level, 3 seconds.
            ModelBufferParams p = new ModelBufferParams { EffectId = 603, Param1 = -1, Param2 = -1, Param3 = -1, Level = 2 };
            ModelBuffer buff = buffers.CreateBuffer(p);
            Assert.Equal(attack + 20, (int)data.AddedPhysics_Attack);
            Assert.Equal(defence + 20, (int)hero.GetComponent<UnderAttackControl>().Data.AddedPhysics_Defence);
            Harness.Pump(() => false, 0.2f);
            Assert.Equal(attack + 20, (int)data.AddedPhysics_Attack);
            buff.BeginTime = Client.GetServerTimeMills() - 3100;
            Assert.True(Harness.Pump(() => buffers.m_mBuffers.Count == 0));
            Assert.Equal(attack, (int)data.AddedPhysics_Attack);
            Assert.Equal(defence, (int)hero.GetComponent<UnderAttackControl>().Data.AddedPhysics_Defence);
        });
    }

    [Fact]
    public void ASkillIsReadyOnlyAfterItsCooldownLessTheReductionAndAResetClearsTheOthersCooldowns()
    {
        SceneJobTests.InScenes(delegate
        {
            SkillControl skills = BattleHero().GetComponent<SkillControl>();
            // A fighter's skill ids (as a monster's Skill_Ids column gives them): skill 201 from the skill table.
            skills.SetSkillIds("201");
            ModelSkill skill = skills.SkillList[0];
            // The table gives the cooldown in seconds (skill 201: 5), read in milliseconds.
            Assert.Equal(5000, skill.Cd);
            skill.Valid = true;
            skill.Cd = 5;
            skill.ReduceCd = 2;
            skill.BeginTime = Client.GetServerTimeMills() - 2500;
            Assert.False(skills.SkillValid(0));
            skill.BeginTime = Client.GetServerTimeMills() - 3100;
            Assert.True(skills.SkillValid(0));
            skill.BeginTime = Client.GetServerTimeMills();
            skills.BrushAllCd();
            Assert.True(skills.SkillValid(0));
        });
    }

    /// <summary>The stage's monsters that are shown in the battle (out of the pool).</summary>
    static System.Collections.Generic.List<GameObject> ShownMonsters(SceneControl scene)
    {
        System.Collections.Generic.List<GameObject> shown = new System.Collections.Generic.List<GameObject>();
        foreach (ModelGameObject m in scene.EnemyGamObjs.Values)
            if (m != null && m.GObject != null && m.GObject.activeInHierarchy) shown.Add(m.GObject);
        return shown;
    }

    /// <summary>Enters stage 1001 and waits for its start: the start flash, the ready text, then the first wave.</summary>
    static GameObject FirstWave()
    {
        GameObject hero = BattleHero();
        SceneControl scene = SceneControl.mSelf;
        Assert.True(Harness.Pump(() => scene.m_bBegin && ShownMonsters(scene).Count > 0, 10f));
        return hero;
    }

    [Fact]
    public void AWaveMonsterTakesTheHeroAsItsTargetAttacksAsItsAITableRollsAndItsAttackEnds()
    {
        SceneJobTests.InScenes(delegate
        {
            GameObject hero = FirstWave();
            // Monster 11 (AI 903;904): stand 0.3 to 0.6 s or attack once, even odds.
            MonsterAIControl ai = ShownMonsters(SceneControl.mSelf)[0].GetComponent<MonsterAIControl>();
            Assert.Same(hero, ai.GetAttackObject().GObject);
            ActionControl action = ai.GetComponent<ActionControl>();
            // It walks up to the hero unless in reach, then plays its attack (status 4) ...
            Assert.True(Harness.Pump(() => ai.CurrState == StateEnumClass.Attack && action.CurrStatus == (int)ActionStatus.Attack, 15f));
            // ... whose clip ends, so the monster leaves its attack.
            Assert.True(Harness.Pump(() => action.CurrStatus != (int)ActionStatus.Attack, 5f));
        });
    }
}
