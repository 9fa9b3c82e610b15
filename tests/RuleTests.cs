/*
 * Checks game rules by playing the example scenes through Play: each test loads a level, drives
 * input and frames, then asserts on health, positions, or on objects that Play.Record saw appear.
 * Record runs sixty frames per second asked for and stamps each new object with Time.time, so
 * objects spawned in the same frame share a time and can be grouped as one wave. Every test starts
 * with Play.Load, which resets the engine, so no state carries between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Loads the level, walks the player to (0, 38) in front of the boss, and returns the boss
    /// component once WalkTo's wait (distance / 6 + 0.5 s) has passed.
    /// </summary>
    static Boss Fight(string level)
    {
        Play.Load(level);
        Play.WalkTo(0f, 38f);
        return Play.Get<Boss>("Boss");
    }

    [Fact]
    public void CastsAreRefusedWithoutTheElementOffTheGroundOrDuringTheWaterLock()
    {
        Play.Load("level1");
        Play.Mouse(5f, 5f);
        Play.Key(KeyCode.Q);
        Play.Key(KeyCode.W);
        Play.Key(KeyCode.E);
        Assert.Equal(0, Play.Count("WaterSkill") + Play.Count("FireSkill") + Play.Count("AirSkill"));
        // In level4 the water cast is refused while the mouse is at (150, 150), then allowed at
        // (5, 5), where W and E straight after Q still produce nothing.
        Play.Load("level4");
        Play.Mouse(150f, 150f);
        Play.Key(KeyCode.Q);
        Assert.Equal(0, Play.Count("WaterSkill"));
        Play.Mouse(5f, 5f);
        Play.Key(KeyCode.Q);
        Play.Key(KeyCode.W);
        Play.Key(KeyCode.E);
        Assert.Equal((1, 0, 0), (Play.Count("WaterSkill"), Play.Count("FireSkill"), Play.Count("AirSkill")));
    }

    [Fact]
    public void AGateStopsADashOnlyDuringItsFirstSecond()
    {
        Play.Load("level1");
        // From x 15 the dash toward x 35 reaches the gate within its first second and halts
        // between 23 and 24; from x 0 it arrives later and passes beyond 33.
        Play.WalkTo(15f, 0f);
        Play.Click(35f, 0f, 1);
        Play.Wait(1f);
        Assert.InRange(Play.Player.transform.position.x, 23f, 24f);
        Play.WalkTo(0f, 0f);
        Play.Click(35f, 0f, 1);
        Play.Wait(3f);
        Assert.True(Play.Player.transform.position.x > 33f);
    }

    [Fact]
    public void WaterBossSpawnsItsThreeAttacksAndHoldsStillForFiveSecondsAfterTheSecond()
    {
        var boss = Fight("level3");
        var attacks = new List<(float time, string name, Vector3 at)>();
        while (!attacks.Any(e => e.name == "BossAttack1") && Time.time < 100f) attacks.AddRange(Play.Record(1f));
        // BossAttack2 and BossAttack3 must already have appeared before the first BossAttack1; the
        // 100 s cap ends the loops if nothing comes.
        Assert.Contains(attacks, e => e.name == "BossAttack2");
        Assert.Contains(attacks, e => e.name == "BossAttack3");
        // Record(1f / 60f) runs one frame, so this stops on the very frame BossAttack2 appears.
        while (!Play.Record(1f / 60f).Any(e => e.name == "BossAttack2") && Time.time < 100f) { }
        var held = boss.transform.position;
        // Moving the player gives the boss a reason to move, so only the hold keeps it still until
        // about 5 s.
        Play.Click(0f, 20f);
        Play.Wait(4.8f);
        Assert.Equal(held, boss.transform.position);
        Play.Wait(0.5f);
        Assert.NotEqual(held, boss.transform.position);
    }

    [Fact]
    public void FireBossRainsThreeWavesOfTenAndASlowerFireball()
    {
        var boss = Fight("level2");
        var attacks = Play.Record(40f);
        // Grouping by spawn time treats all shots from one frame as one wave.
        var waves = attacks.Where(e => e.name == "BossAttack3").GroupBy(e => e.time).ToList();
        Assert.True(waves.Count >= 3);
        Assert.All(waves, w => Assert.Equal(10, w.Count()));
        // Waves must be 1.5 s apart, compared to one decimal place.
        Assert.Equal(1.5f, waves[1].Key - waves[0].Key, 1);
        Assert.Equal(1.5f, waves[2].Key - waves[1].Key, 1);
        Assert.All(waves[0], e => Assert.InRange(e.at.x - boss.transform.position.x, -10f, 9f));
        Assert.Contains(attacks, e => e.name == "BossAttack1");
        Assert.Contains(attacks, e => e.name == "BossAttack2");
    }

    [Fact]
    public void RockBossStrikesInMeleeAndThrowsFromRange()
    {
        var boss = Fight("level4");
        // Up close the boss plays attack3 for 3.2 s without spawning any BossAttack object.
        Assert.Empty(Play.Record(3.2f).Where(e => e.name.StartsWith("BossAttack")));
        Assert.True(boss.anim.GetBool("attack3"));
        Play.WalkTo(0f, 34f);
        var thrown = Play.Record(30f);
        Assert.Contains(thrown, e => e.name == "BossAttack1");
        Assert.Contains(thrown, e => e.name == "BossAttack2" && e.at.y > 3f);
    }

    [Fact]
    public void AirBossRaisesOneAttackAtEachAirSpawnPoint()
    {
        Fight("level1");
        var attacks = Play.Record(30f);
        var gusts = attacks.Where(e => e.name == "BossAttack2").GroupBy(e => e.time).ToList();
        Assert.NotEmpty(gusts);
        // Each gust spawns three attacks at three distinct x positions.
        Assert.All(gusts, g => Assert.Equal(3, g.Select(e => e.at.x).Distinct().Count()));
        Assert.Contains(attacks, e => e.name == "BossAttack1");
        Assert.Contains(attacks, e => e.name == "BossAttack3");
    }

    [Fact]
    public void TsunamiSlowsTheEnemyItHits()
    {
        Play.Load("level4");
        Play.WalkTo(0f, 13.5f);
        Play.WalkTo(0f, -6f);
        Play.Mouse(0f, 5f);
        // Q casts water toward (0, 5) at the enemy the two walks drew near; after 4.5 s it should
        // have 70 health.
        Play.Key(KeyCode.Q);
        Play.Wait(4.5f);
        var enemy = Play.Get<SmallEnemy>("SmallEnemy");
        Assert.Equal(70f, enemy.Health);
        // Walking away makes the enemy follow, and it covers only 1 to 3 units in 2 s.
        Play.Click(0f, -40f);
        float from = enemy.transform.position.z;
        Play.Wait(2f);
        Assert.InRange(from - enemy.transform.position.z, 1f, 3f);
    }

    [Fact]
    public void AnEnemyAttackHitsThePlayerAtMostOnceInOneAndAHalfSeconds()
    {
        Play.Load("level1");
        var attack = Play.Get<Spawner>("BossSpawner").creature.GetComponent<Boss>().attack1;
        // Spawning the attack on the player hits at once, leaving 85; no second hit lands by 1.4
        // s, and one does by 1.6 s, leaving about 70.
        Object.Instantiate(attack, Play.Player.transform.position, Quaternion.identity);
        var a = Play.Get<Abilities>("mainchar");
        Play.Frame();
        Assert.InRange(a.Health, 85f, 85.1f);
        Play.Wait(1.4f);
        Assert.InRange(a.Health, 85f, 86f);
        Play.Wait(0.2f);
        Assert.InRange(a.Health, 70f, 71f);
    }

    [Fact]
    public void ProjectilesMoveAfterSixTenthsARockAtOnceAndAreGoneAfterThreeSeconds()
    {
        Play.Load("level1");
        var magic = Play.Get<Spawner>("EnemySpawner").creature.GetComponent<SmallEnemy>().BaseAttack;
        // Placed at (50, 0.5, 50), clear of the scene, the shot is still at z 50 after 0.55 s,
        // moves by 0.65 s, exists at 2.95 s and is gone at 3.05 s.
        var shot = Object.Instantiate(magic, new Vector3(50f, 0.5f, 50f), Quaternion.identity);
        Play.Wait(0.55f);
        Assert.Equal(50f, shot.transform.position.z);
        Play.Wait(0.1f);
        Assert.True(shot.transform.position.z > 50f);
        Play.Wait(2.3f);
        Assert.Equal(1, Play.Count("EnemyProjectile"));
        Play.Wait(0.1f);
        Assert.Equal(0, Play.Count("EnemyProjectile"));
        Play.Load("level4");
        var rock = Play.Get<Spawner>("BossSpawner").creature.GetComponent<Boss>().attack1;
        // The rock has moved after only 0.1 s.
        shot = Object.Instantiate(rock, new Vector3(50f, 0.5f, 50f), Quaternion.identity);
        Play.Wait(0.1f);
        Assert.True(shot.transform.position.z > 50f);
    }
}
