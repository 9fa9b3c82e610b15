/*
 * Each test loads a scene through the Play helper, drives it with clicks, keys, mouse moves and
 * waits, and checks objects, components and the active scene at chosen moments. Timing checks
 * bracket an expected moment with two waits, one just short of it and one just past it, so an
 * event that comes early or late fails the test. Expected values are worked out from each level's
 * stats, such as health plus one second of regeneration, or a cooldown less the CDR percentage.
 * The last test calls the wave function directly after resetting and stepping the engine clock,
 * and loads no scene.
 */
using System.Collections.Generic;
using System.Linq;
using StylizedWater;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/jobs.md, played through the scenes of example/.</summary>
public class JobTests
{
    /// <summary>
    /// Read anew each time, since a load changes the active scene while a test runs.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void PlayFadesOutAndLoadsTheStoryTwoSecondsLater()
    {
        Play.Load("MainMenu");
        Play.Get<MainMenu>("Menu").Oyna_btn();
        Play.Frame();
        Assert.True(Play.Shown("FadeImage"));
        Assert.True(Play.Get<Animator>("Menu").GetBool("git"));
        // Waits of 1.9 s and then 0.2 s bracket the two-second delay: the scene must still be
        // MainMenu at the first check and HikayeGiriş at the second.
        Play.Wait(1.9f);
        Assert.Equal("MainMenu", Scene);
        Play.Wait(0.2f);
        Assert.Equal("HikayeGiriş", Scene);
    }

    [Fact]
    public void MenuPanelsSwapAndQuitEndsTheGame()
    {
        Play.Load("MainMenu");
        Play.Get<OpenMenu>("Menu").Open_menu();
        Assert.True(Play.Shown("Settings"));
        Assert.False(Play.Shown("Menu"));
        // The same method called on the Settings panel swaps back, so each panel's call shows the
        // other panel and hides its own.
        Play.Get<OpenMenu>("Settings").Open_menu();
        Assert.True(Play.Shown("Menu"));
        Assert.False(Play.Shown("Settings"));
        Play.Get<MainMenu>("Menu").Cikis_btn();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SettingsSetVolumesInDecibelsAndTheQuality()
    {
        Play.Load("MainMenu");
        Play.Get<OpenMenu>("Menu").Open_menu();
        var settings = Play.Get<SettingsMenu>("Settings");
        settings.setMasterVolume(0.1f);
        settings.setMusicVolume(1f);
        settings.SetQuality(2);
        settings.audiomix.GetFloat("MasterVolume", out float master);
        settings.audiomix.GetFloat("MusicVolume", out float music);
        // -20 and 0 equal 20 × log10 of the slider values 0.1 and 1; the third argument compares
        // to three decimal places, leaving room for float rounding.
        Assert.Equal(-20f, master, 3);
        Assert.Equal(0f, music, 3);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void HoverHighlightsTheHeroAndMovingOffRestoresIt()
    {
        Play.Load("MainMenu");
        var skin = Play.Get<SkinnedMeshRenderer>("Hero");
        // Both original colours are captured before hovering so the test can check that moving off
        // gives each material back its own colour.
        Color first = skin.materials[0].color, second = skin.materials[1].color;
        var select = Play.Get<selected>("Hero").select;
        Play.Mouse(3f, 0f);
        Play.Frame();
        Assert.Equal(select, skin.materials[0].color);
        Assert.Equal(select, skin.materials[1].color);
        Play.Mouse(20f, 20f);
        Assert.Equal(first, skin.materials[0].color);
        Assert.Equal(second, skin.materials[1].color);
    }

    [Fact]
    public void StoryIntroShowsSevenLinesFourSecondsApartThenLevel1()
    {
        Play.Load("HikayeGiriş");
        var text = Play.Get<TextMeshProUGUI>("Giriş");
        var changes = new List<float>();
        string shown = text.text;
        // Frames are stepped until the scene changes, with a 40 s cap so a stuck intro ends the
        // loop instead of hanging; each change of the text is stamped with the time it was seen.
        while (Scene == "HikayeGiriş" && Time.time < 40f)
        {
            Play.Frame();
            if (text.text != shown) changes.Add(Time.time);
            shown = text.text;
        }
        Assert.Equal(7, changes.Count);
        // Line i must appear between 2 + 4i s and 0.2 s later, so the first at 2 s and the seventh
        // at 26 s; level1 then loads between 30 and 30.3 s, four seconds after the last line.
        for (int i = 0; i < 7; i++) Assert.InRange(changes[i], 2f + 4f * i, 2f + 4f * i + 0.2f);
        Assert.Equal("level1", Scene);
        Assert.InRange(Time.time, 30f, 30.3f);
    }

    [Fact]
    public void ClickRunsThePlayerToTheMarkerWithTheCameraBehind()
    {
        Play.Load("level1");
        var control = Play.Get<Control>("mainchar");
        Play.Click(0f, 10f);
        Assert.True(control.isRun);
        Assert.Equal(1, Play.Count("ControlCheck"));
        Play.Wait(2.5f);
        var p = Play.Player.transform.position;
        Assert.False(control.isRun);
        // After 2.5 s the player has stopped between 9 and 10 on z, and the marker is gone.
        Assert.InRange(p.z, 9f, 10f);
        Assert.Equal(0, Play.Count("ControlCheck"));
        var camera = Camera.main.transform.position;
        Assert.Equal(p.y + 11f, camera.y, 3);
        Assert.Equal(p.z - 4f, camera.z, 3);
        // A 60-unit run is given 10.5 s, consistent with the normal speed of 6 units per second
        // asserted in the dash test, which needs 10 s.
        Play.Click(60f, 10f);
        Play.Wait(10.5f);
        Assert.False(control.isRun);
        Assert.InRange(Play.Player.transform.position.x, 59f, 60f);
    }

    [Fact]
    public void DashRunsAtFifteenAndEndsAtThePointOrAWall()
    {
        Play.Load("level1");
        var control = Play.Get<Control>("mainchar");
        var body = Play.Get<Rigidbody>("mainchar");
        var box = Play.Get<Collider>("mainchar");
        // A last argument of 1 makes the click a dash, as the speed of 15 and the dash effect
        // asserted below show.
        Play.Click(0f, -10f, 1);
        Assert.False(Play.Shown("Cube.003"));
        Assert.True(Play.Shown("DashEffect"));
        Assert.True(body.isKinematic && box.isTrigger);
        Assert.Equal(15f, control.speed);
        Play.Wait(0.8f);
        Assert.True(Play.Shown("Cube.003"));
        Assert.False(Play.Shown("DashEffect"));
        Assert.False(body.isKinematic || box.isTrigger);
        Assert.Equal(6f, control.speed);
        // A second dash right after the first does not start, since the speed stays 6, but one 0.2
        // s later does, so a short lock follows the first dash.
        Play.Click(0f, -40f, 1);
        Assert.Equal(6f, control.speed);
        Play.Wait(0.2f);
        Play.Click(0f, -40f, 1);
        Assert.Equal(15f, control.speed);
        Play.Wait(2f);
        // From z = -10 toward -40 at 15 units per second the point would be reached in 2 s, yet
        // the player is expected near -24, where the dash ends at a wall; speed and collider are
        // restored just the same.
        Assert.InRange(Play.Player.transform.position.z, -24.5f, -23.5f);
        Assert.Equal(6f, control.speed);
        Assert.False(box.isTrigger);
        Play.WalkTo(0f, -10f);
        // From (0, -10) to (-95, 60) is about 118 units; at 15 per second that takes about 7.9 s,
        // so 8.5 s lets the dash finish.
        Play.Click(-95f, 60f, 1);
        Play.Wait(8.5f);
        Assert.InRange(Play.Player.transform.position.x, -95f, -94f);
    }

    [Fact]
    public void TwoClicksOnAnEnemyLungeAndHitItForAtkDmg()
    {
        Play.Load("level1");
        Play.WalkTo(0f, 13.5f);
        var enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<SmallEnemy>();
        var control = Play.Get<Control>("mainchar");
        Play.Click(0f, 15f);
        Assert.False(control.isRun);
        Assert.Equal(0, Play.Count("ControlCheck"));
        Assert.Equal(100f, enemy.Health);
        // The first click on the enemy only stopped the run, with no marker and no damage; this
        // second click starts the lunge.
        Play.Click(0f, 15f);
        Assert.True(control.isAttack);
        Assert.Equal(15f, control.speed);
        Play.Wait(0.5f);
        Assert.False(control.isAttack);
        Assert.Equal(6f, control.speed);
        // 100 - 40 = 60, the level1 attack damage of 40 that the stats theory below also expects.
        Assert.Equal(60f, enemy.Health);
        // A lunge started while running goes at 15 too.
        Play.WalkTo(0f, 4f);
        // The click toward z = -20 starts a run so the two clicks on the enemy lunge from a moving
        // start; 0.1 s at 15 covers 1.5 units, inside the 1 to 2 asserted.
        Play.Click(0f, -20f);
        float from = Play.Player.transform.position.z;
        var at = enemy.transform.position;
        Play.Click(at.x, at.z);
        Play.Click(at.x, at.z);
        Play.Wait(0.1f);
        Assert.InRange(Play.Player.transform.position.z - from, 1f, 2f);
    }

    [Theory]
    [InlineData("level1", 100f, 0.5f, 40f, 1f)]
    [InlineData("level2", 150f, 1f, 45f, 10f)]
    [InlineData("level3", 175f, 1.5f, 50f, 15f)]
    [InlineData("level4", 250f, 2f, 55f, 30f)]
    [InlineData("level4", 300f, 3f, 60f, 45f, true)]
    public void ElementsSetTheStatsAndHealthRegeneratesUpToTheMaximum(string level, float health, float regen, float damage, float cdr, bool earth = false)
    {
        Play.Load(level, () => Play.Get<Abilities>("mainchar").earth = earth);
        var a = Play.Get<Abilities>("mainchar");
        Assert.Equal((health, regen, damage, cdr), (a.Health, a.HealthRegen, a.atkDmg, a.CDR));
        // Dropping health by 50 leaves room for one second of regeneration: at level2, 150 - 50 =
        // 100 becomes 101.
        a.Health = health - 50f;
        Play.Wait(1f);
        Assert.Equal(health - 50f + regen, a.Health, 2);
        Assert.Equal(health, Play.Get<Slider>("CharBar").maxValue);
        Assert.Equal(a.Health, Play.Get<Slider>("CharBar").value, 1);
        // Starting 0.001 below the maximum, a tenth of a second of regeneration would overshoot,
        // so the exact equality checks the clamp at the maximum.
        a.Health = health - 0.001f;
        Play.Wait(0.1f);
        Assert.Equal(health, a.Health);
    }

    [Fact]
    public void SkillsCastAtTheirPlacesLockAndComeBackAfterTheirCooldown()
    {
        Play.Load("level4");
        var a = Play.Get<Abilities>("mainchar");
        var control = Play.Get<Control>("mainchar");
        Play.Mouse(5f, 5f);
        // Q is cast at the mouse point, where the SkillShot marker also sits; control stays off
        // for between 3.9 and 4.1 s.
        Play.Key(KeyCode.Q);
        Assert.Equal(1, Play.Count("WaterSkill"));
        Assert.Equal(0f, Vector3.Distance(GameObject.Find("WaterSkill").transform.position, GameObject.Find("SkillShot").transform.position), 3);
        Assert.False(control.enabled);
        Play.Wait(3.9f);
        Assert.False(control.enabled);
        Play.Wait(0.2f);
        Assert.True(control.enabled);
        Play.Key(KeyCode.W);
        Assert.Equal(0f, Vector3.Distance(GameObject.Find("FireSkill").transform.position, new Vector3(5f, 0f, 5f)), 3);
        Play.Wait(1.1f);
        Assert.True(control.enabled);
        Play.Key(KeyCode.E);
        Assert.Equal(1, Play.Count("AirSkill"));
        // Water less 30 percent is 10.5 s from its cast, 5.23 s ago.
        Play.Wait(5.1f);
        Assert.False(a.isWSReady);
        // 5.23 + 5.1 = 10.33 s falls short of 10.5, and 10.63 s passes it.
        Play.Wait(0.3f);
        Assert.True(a.isWSReady);
    }

    [Fact]
    public void TitanFormGrowsThePlayerAndHoldsTheTitanStatsForFifteenSecondsEachTime()
    {
        Play.Load("level4");
        var a = Play.Get<Abilities>("mainchar");
        // R does nothing until earth is set, as the scale staying at 1 shows.
        Play.Key(KeyCode.R);
        Assert.Equal(1f, a.player.transform.localScale.x);
        a.earth = true;
        Play.Key(KeyCode.R);
        Assert.Equal(2f, a.player.transform.localScale.x);
        Assert.Equal(1, Play.Count("EarthSkill"));
        // Attack damage rises from level4's 55 to 70; after the form ends the level4 values for
        // regeneration, damage and CDR come back.
        Assert.Equal((250f, 70f), (a.Health, a.atkDmg));
        Play.Wait(14.9f);
        Assert.Equal(2f, a.player.transform.localScale.x);
        Play.Wait(0.2f);
        Assert.Equal(1f, a.player.transform.localScale.x);
        Assert.Equal((2f, 55f, 30f), (a.HealthRegen, a.atkDmg, a.CDR));
        // The cooldown is 60 s less 30 percent, 42 s from the cast.
        Play.Wait(26.6f);
        // 14.9 + 0.2 + 26.6 = 41.7 s after the cast, just short of 42, so this press must not grow
        // the player, and the one 0.3 s later must.
        Play.Key(KeyCode.R);
        Assert.Equal(1f, a.player.transform.localScale.x);
        Play.Wait(0.3f);
        Play.Key(KeyCode.R);
        Assert.Equal(2f, a.player.transform.localScale.x);
        // The second form again lasts between 14.8 and 15.1 s, so the duration is the same on each
        // use.
        Play.Wait(14.8f);
        Assert.Equal(2f, a.player.transform.localScale.x);
        Play.Wait(0.3f);
        Assert.Equal(1f, a.player.transform.localScale.x);
    }

    [Fact]
    public void LavaKillsThePlayerOnceAndTheRestartMenuReloadsOrGoesToMainMenu()
    {
        Play.Load("level2");
        Play.WalkTo(-20f, -20f);
        var a = Play.Get<Abilities>("mainchar");
        Assert.Equal(0f, a.Health);
        Assert.Equal(1, Play.Count("DeathEffect"));
        // Assert.Single fails if the Death clip played more than once, which checks that the
        // player dies only once.
        Assert.Single(Play.Get<AudioSource>("mainchar").played, c => c.name == "Death");
        Assert.False(a.enabled || Play.Get<Control>("mainchar").enabled);
        Assert.True(Play.Get<Animator>("RestartAnimation").GetBool("dead"));
        Play.Get<RestartMenu>("RestartPanel").Restart();
        // A tenth of a second after Restart, level2 is loaded afresh with its full health of 150.
        Play.Wait(0.1f);
        Assert.Equal("level2", Scene);
        Assert.Equal(150f, Play.Get<Abilities>("mainchar").Health);
        Play.Get<Abilities>("mainchar").Health = 0f;
        Play.Frame();
        Play.Get<RestartMenu>("RestartPanel").ReturnToMain();
        Play.Frame();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuGoesToMainMenu()
    {
        Play.Load("level1");
        var music = Play.Get<AudioSource>("Music");
        var control = Play.Get<Control>("mainchar");
        Play.Key(KeyCode.Escape);
        // The third Escape pauses again, so the main menu button is pressed from the paused state
        // and must set timeScale back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Shown("PausePanel") && music.paused && !control.enabled);
        Play.Key(KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("PausePanel") || music.paused || !control.enabled);
        Play.Key(KeyCode.Escape);
        Play.Get<PauseMenu>("PauseMenu").openMainMenu();
        Play.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void SmallEnemySpawnsOnceChasesFacesFiresAndDies()
    {
        Play.Load("level1");
        // Walking in, out and back over the spawn point must still spawn only one enemy.
        Play.WalkTo(0f, 13.5f);
        Play.WalkTo(5f, 13.5f);
        Play.WalkTo(0f, 13.5f);
        Assert.Equal(1, Play.Count("SmallEnemy"));
        var enemy = GameObject.Find("SmallEnemy");
        Play.WalkTo(0f, 0f);
        Play.Wait(2f);
        var toPlayer = Play.Player.transform.position - enemy.transform.position;
        // After 2 s the enemy has closed to just under 6 units from the player at the origin and
        // faces -z, toward the player.
        Assert.InRange(toPlayer.magnitude, 5.8f, 6f);
        Assert.True((enemy.transform.rotation * Vector3.forward).z < -0.99f);
        // Two projectiles within 4.1 s are expected, consistent with one shot about every two
        // seconds.
        Assert.Equal(2, Play.Spawned("EnemyProjectile", 4.1f));
        Assert.True(enemy.GetComponent<Animator>().GetBool("attack"));
        enemy.GetComponent<SmallEnemy>().Health = 0f;
        Play.Frame();
        Assert.Equal(0, Play.Count("SmallEnemy"));
        Assert.Equal(1, Play.Count("DeathEffect"));
    }

    [Fact]
    public void BossFightShowsTheBarsSwapsTheMusicAndTheBossDeathLoadsTheNextLevel()
    {
        Play.Load("level1");
        Play.WalkTo(0f, 38f);
        // Reaching z = 38 shows both boss bars, spawns the boss and plays BossFight as the only
        // music clip.
        Assert.True(Play.Shown("BossBar") && Play.Shown("BossBarFrame"));
        Assert.Equal(1, Play.Count("Boss"));
        var music = Play.Get<AudioSource>("Music");
        Assert.Equal("BossFight", music.played.Single().name);
        var boss = Play.Get<Boss>("Boss");
        boss.Health = 123f;
        Play.Frame();
        Assert.Equal(123f, Play.Get<Slider>("BossBar").value);
        boss.Health = 0f;
        Play.Frame();
        Assert.Equal(0, Play.Count("Boss"));
        Assert.Equal(1, Play.Count("DeathEffect"));
        // Waits of 3.8 s and 4.2 s bracket a four-second delay between the boss's death and the
        // load of level2, which opens with the fade image shown for about two seconds.
        Play.Wait(3.8f);
        Assert.Equal("level1", Scene);
        Play.Wait(0.4f);
        Assert.Equal("level2", Scene);
        Play.Frame();
        Assert.True(Play.Shown("FadeImage"));
        Play.Wait(2.1f);
        Assert.False(Play.Shown("FadeImage"));
    }

    [Fact]
    public void PlayerSkillHitsAnEnemyOnceInOneAndAHalfSecondsAfterItsFirstSecond()
    {
        Play.Load("level3");
        Play.WalkTo(0f, 13.5f);
        var enemy = Play.Get<SmallEnemy>("SmallEnemy");
        Play.Mouse(0f, 15f);
        Play.Key(KeyCode.W);
        // Hits are expected between 0.9 and 1.1 s and again between 2.4 and 2.6 s, 1.5 s apart,
        // each taking 40: 100, then 60, then 20.
        Play.Wait(0.9f);
        Assert.Equal(100f, enemy.Health);
        Play.Wait(0.2f);
        Assert.Equal(60f, enemy.Health);
        Play.Wait(1.3f);
        Assert.Equal(60f, enemy.Health);
        Play.Wait(0.2f);
        Assert.Equal(20f, enemy.Health);
    }

    [Fact]
    public void AirBossAttackStunsThePlayerForThreeSeconds()
    {
        Play.Load("level1");
        // The boss's first attack is taken from the spawner's creature and instantiated on the
        // player, so the stun is tested without a boss fight.
        var attack = Play.Get<Spawner>("BossSpawner").creature.GetComponent<Boss>().attack1;
        var air = Object.Instantiate(attack, Play.Player.transform.position, Quaternion.identity);
        Play.Frame();
        var control = Play.Get<Control>("mainchar");
        Assert.False(control.enabled);
        Assert.Equal(1, Play.Count("StunEffect"));
        Play.Wait(2.9f);
        Assert.False(control.enabled);
        Assert.Equal(1, Play.Count("StunEffect"));
        // Moving the attack far away keeps it from stunning again, so control coming back by 3.1 s
        // shows the stun lasting about three seconds.
        air.transform.position = new Vector3(60f, 0.5f, 60f);
        Play.Wait(0.2f);
        Assert.True(control.enabled);
    }

    [Fact]
    public void TwoBrokenCubesOpenTheGateAndUnlockTheTitanForm()
    {
        Play.Load("level4");
        Play.WalkTo(20f, 5f);
        Assert.True(Play.Shown("GatePrompt"));
        Play.Key(KeyCode.X);
        // A second press at the same cube must not raise the count past 1.
        Play.Key(KeyCode.X);
        Assert.False(Play.Shown("GateCube1"));
        Assert.Equal(1, Play.Get<OpenGate>("Gate").count);
        Play.WalkTo(20f, -5f);
        Play.Key(KeyCode.X);
        Play.Frame();
        // After the second cube the gate hides and earth unlocks; the R notice then clears after
        // about three seconds.
        Assert.False(Play.Shown("Gate"));
        Assert.True(Play.Get<Abilities>("mainchar").earth);
        var text = Play.Get<TextMeshProUGUI>("SkillText");
        Assert.Equal("(R yeteneği açıldı)", text.text);
        Play.Wait(3.1f);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void ThreeBrokenCubesShowThePlatformAndHideTheWall()
    {
        Play.Load("level1");
        foreach (float z in new[] { -5f, 0f, 5f })
        {
            // Each cube in the row at x = -20 is broken in turn, and the platform stays hidden
            // until all three are broken.
            Play.WalkTo(-20f, z);
            Assert.False(Play.Shown("Platform"));
            Play.Key(KeyCode.X);
        }
        Play.Frame();
        Assert.True(Play.Shown("Platform"));
        foreach (float x in new[] { -5f, 0f, 5f })
        {
            // The wall stays shown until the last of the three cubes at z = -18 is broken.
            Play.WalkTo(x, -18f);
            Assert.True(Play.Shown("Wall"));
            Play.Key(KeyCode.X);
        }
        Play.Frame();
        Assert.False(Play.Shown("Wall"));
    }

    [Fact]
    public void TrapHitsAtEachEntryAndTheTurretFacesAndFiresAtThePlayer()
    {
        Play.Load("level1");
        var a = Play.Get<Abilities>("mainchar");
        Play.WalkTo(20f, -20f);
        // One entry costs about 19 to 20 of the 100 health; leaving to z = -14 and coming back
        // hits again and plays the trap sound a second time.
        Assert.InRange(a.Health, 80f, 81f);
        Play.WalkTo(20f, -14f);
        Play.WalkTo(20f, -20f);
        Assert.Equal(2, Play.Get<AudioSource>("TrapBase").played.Count);
        Assert.InRange(a.Health, 60f, 65f);
        Play.WalkTo(30f, 12f);
        Assert.Equal(0, Play.Count("EnemyProjectile"));
        // The turret has not fired at (30, 12); after the click toward (30, 17) it fires within
        // 1.6 s, and its eye must point at the player to within 0.01.
        Play.Click(30f, 17f);
        Assert.True(Play.Spawned("EnemyProjectile", 1.6f) > 0);
        var eye = GameObject.Find("EyeOfShooting").transform;
        var look = Play.Player.transform.position - eye.position;
        Assert.True(Vector3.Distance(eye.rotation * Vector3.forward, look * (1f / look.magnitude)) < 0.01f);
    }

    [Theory]
    [InlineData("level2", "(E yeteneği açıldı)")]
    [InlineData("level3", "(W yeteneği açıldı)")]
    [InlineData("level4", "(Q yeteneği açıldı)")]
    public void ALevelThatGrantsAnElementShowsItsNoticeForThreeSeconds(string level, string notice)
    {
        Play.Load(level);
        var text = Play.Get<TextMeshProUGUI>("SkillText");
        // Each level's notice must still show at 2.9 s and be cleared by 3.1 s.
        Assert.Equal(notice, text.text);
        Play.Wait(2.9f);
        Assert.Equal(notice, text.text);
        Play.Wait(0.2f);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void EndingPlaysTheMonologueTheEyeTheSoundAndTheReplyThenMainMenu()
    {
        Play.Load("Son");
        var text = Play.Get<TextMeshProUGUI>("Son");
        // The timeline is the first line by 2.1 s, the eye and the Reply sound by 16.1 s, the
        // answer by 18.1 s, and MainMenu between 21.8 and 22.4 s.
        Play.Wait(2.1f);
        Assert.Equal("Başardım. Tüm elementleri ele geçirdim", text.text);
        Play.Wait(14f);
        Assert.True(Play.Shown("Eye"));
        Assert.Equal("Reply", Play.Get<AudioSource>("Son").played.Single().name);
        Play.Wait(2f);
        Assert.Equal("Öyle mi dersin?", text.text);
        Play.Wait(3.7f);
        Assert.Equal("Son", Scene);
        Play.Wait(0.6f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void WaveDisplacementSumsFourGerstnerWavesAtTheTime()
    {
        // The same arguments are evaluated at time 0 and again after π/2 s, so only the time term
        // differs between the two results.
        Engine.Reset();
        var directions = new[] { 0.5f, 0.5f, 0.75f, 0.75f };
        var still = GerstnerWaveDisplacement.GetWaveDisplacement(Vector3.zero, 0.5f, 2f * Mathf.PI, 1f, directions);
        Assert.Equal((1f, 0f, 1f), (Round(still.x), Round(still.y), Round(still.z)));
        Engine.Step(Mathf.PI / 2f);
        var later = GerstnerWaveDisplacement.GetWaveDisplacement(Vector3.zero, 0.5f, 2f * Mathf.PI, 1f, directions);
        Assert.Equal((0f, -2f, 0f), (Round(later.x), Round(later.y), Round(later.z)));
    }

    /// <summary>
    /// Rounding to four places removes float noise, and adding 0 turns a -0 result into 0.
    /// </summary>
    static float Round(float value) => System.MathF.Round(value, 4) + 0f;
}
