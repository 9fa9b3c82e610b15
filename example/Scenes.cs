// The host's part: builds in code each scene that the game loads, as the engine would from its scene
// files: objects, names, tags, layers, sizes and inspector fields. Assets are blank placeholders.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    public const int GroundLayer = 8, EnemyLayer = 9;

    /// <summary>Per level: the player's elements, the TextSkill notice, the boss's element, the next scene.</summary>
    static readonly (bool water, bool fire, bool air, string notice, string boss, string next)[] Levels =
    {
        (false, false, false, "none", "air", "level2"),
        (false, false, true, "air", "fire", "level3"),
        (false, true, true, "fire", "water", "level4"),
        (true, true, true, "water", "rock", "Son"),
    };

    public static void Register()
    {
        Engine.Register("MainMenu", BuildMenu);
        Engine.Register("HikayeGiriş", BuildIntro);
        for (int n = 1; n <= Levels.Length; n++)
        {
            int level = n;
            Engine.Register("level" + n, () => BuildLevel(level));
        }
        Engine.Register("Son", BuildEnding);
    }

    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, GameObject parent = null, bool active = true, string tag = null)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.transform.parent = parent?.transform;
        if (tag != null) o.tag = tag;
        o.SetActive(active);
        return o;
    }

    static void Box(GameObject o, float x, float y, float z, bool trigger)
    {
        var c = o.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void AddCamera() => Make("Main Camera", 0f, 10f, -4f, tag: "MainCamera").AddComponent<Camera>();

    static void BuildMenu()
    {
        AddCamera();
        var fade = Make("FadeImage", active: false);
        var menu = Make("Menu");
        var settings = Make("Settings", active: false);
        var play = menu.AddComponent<MainMenu>();
        play.image = fade;
        play.anim = menu.AddComponent<Animator>();
        var open = menu.AddComponent<OpenMenu>();
        open.open_menu = settings;
        open.close_menu = menu;
        settings.AddComponent<SettingsMenu>().audiomix = new AudioMixer { name = "Mixer" };
        var back = settings.AddComponent<OpenMenu>();
        back.open_menu = menu;
        back.close_menu = settings;
        var hero = Make("Hero", 3f, 1f, 0f);
        Box(hero, 1f, 2f, 1f, false);
        var skin = hero.AddComponent<SkinnedMeshRenderer>();
        skin.materials = new[] { new Material { name = "Skin", color = new Color(0.8f, 0.6f, 0.5f) }, new Material { name = "Cloak", color = new Color(0.2f, 0.2f, 0.5f) } };
        var highlight = hero.AddComponent<selected>();
        highlight.skin = skin;
        highlight.select = new Color(1f, 0.9f, 0.2f);
    }

    static void BuildIntro()
    {
        AddCamera();
        var o = Make("Giriş");
        var intro = o.AddComponent<Giriş>();
        intro.text = o.AddComponent<TextMeshProUGUI>();
        intro.anim = o.AddComponent<Animator>();
    }

    static void BuildEnding()
    {
        AddCamera();
        var o = Make("Son");
        var end = o.AddComponent<Son>();
        end.eye = Make("Eye", active: false);
        end.text = o.AddComponent<TextMeshProUGUI>();
        end.anim = o.AddComponent<Animator>();
        end.source = o.AddComponent<AudioSource>();
        end.clip = Clip("Reply");
    }

    static void BuildLevel(int n)
    {
        var row = Levels[n - 1];
        AddCamera();
        var ground = Make("Ground", 0f, -0.5f, 0f);
        ground.layer = GroundLayer;
        Box(ground, 200f, 1f, 200f, false);
        var music = Make("Music").AddComponent<AudioSource>();
        music.isPlaying = true;

        // Prefabs: under an inactive parent they never run; their copies do.
        var prefabs = Make("Prefabs", active: false);
        GameObject Prefab(string name, string tag = null) => Make(name, parent: prefabs, tag: tag);
        var controlCheck = Prefab("ControlCheck", "ControlCheck");
        Box(controlCheck, 1f, 4f, 1f, true);
        var attackCheck = Prefab("AttackCheck", "AttackCheck");
        Box(attackCheck, 1f, 4f, 1f, true);
        var mouseEffect = Prefab("MouseEffect", "MouseEffect");
        var deathEffect = Prefab("DeathEffect");
        var stunEffect = Prefab("StunEffect");
        GameObject Attack(string name, bool player, float damage, float speed, bool moving = true)
        {
            var o = Prefab(name);
            var collision = o.AddComponent<ParticleSystem>().collision;
            collision.enabled = true;
            var hit = o.AddComponent<SimpleAttack>();
            hit.isPlayer = player;
            hit.airFireWaterFirstSkill = player;
            hit.baseDamagetoEnemy = damage;
            hit.damageToPlayer = damage;
            if (moving) o.AddComponent<BaseSkill>().speed = speed;
            return o;
        }
        var waterSkill = Attack("WaterSkill", true, 30f, 6f);
        waterSkill.GetComponent<SimpleAttack>().tsunami = true;
        waterSkill.transform.localScale = new Vector3(3f, 1f, 3f);
        var fireSkill = Attack("FireSkill", true, 40f, 0f);
        fireSkill.transform.localScale = new Vector3(3f, 1f, 3f);
        var airSkill = Attack("AirSkill", true, 25f, 10f);
        var earthSkill = Prefab("EarthSkill");
        var projectile = Attack("EnemyProjectile", false, 10f, 8f);

        var enemy = Prefab("SmallEnemy", "Enemy");
        enemy.layer = EnemyLayer;
        Box(enemy, 1f, 2f, 1f, false);
        var small = enemy.AddComponent<SmallEnemy>();
        small.anim = enemy.AddComponent<Animator>();
        small.agent = enemy.AddComponent<NavMeshAgent>();
        small.agent.speed = 3f;
        small.distance = 6f;
        small.isUseMagic = true;
        small.BaseAttack = projectile;
        small.magicSpawn = Make("MagicSpawn", 0f, 0f, 1f, enemy).transform;
        small.death_effect = deathEffect;

        var bossObject = Prefab("Boss", "Boss");
        bossObject.layer = EnemyLayer;
        Box(bossObject, 2f, 3f, 2f, false);
        var boss = bossObject.AddComponent<Boss>();
        boss.anim = bossObject.AddComponent<Animator>();
        boss.agent = bossObject.AddComponent<NavMeshAgent>();
        boss.agent.speed = 3f;
        boss.distance = 8f;
        boss.Health = 300f;
        boss.water = row.boss == "water";
        boss.fire = row.boss == "fire";
        boss.rock = row.boss == "rock";
        boss.air = row.boss == "air";
        boss.skillSpawner = Make("SkillSpawner", 0f, 0f, 1.5f, bossObject).transform;
        boss.rockSpawner = Make("RockSpawner", 0f, 3f, 1.5f, bossObject).transform;
        boss.airSpawn = new[] { -4f, 0f, 4f }.Select(x => Make("AirSpawn", x, 0f, 3f, bossObject).transform).ToArray();
        boss.death_effect = deathEffect;
        // The air boss's attacks stay where they rise: AirStun ends its stun from the attack itself.
        GameObject BossAttack(string name)
        {
            var o = Attack(name, false, 15f, 6f, !boss.air);
            if (boss.air) o.AddComponent<AirStun>().stunEffect = stunEffect;
            else o.GetComponent<BaseSkill>().rock = boss.rock;
            return o;
        }
        boss.attack1 = BossAttack("BossAttack1");
        boss.attack2 = BossAttack("BossAttack2");
        boss.attack3 = BossAttack("BossAttack3");

        // The UI.
        var charBar = Make("CharBar");
        charBar.AddComponent<Slider>();
        var bossBar = Make("BossBar", active: false);
        bossBar.AddComponent<Slider>().maxValue = boss.Health;
        var bossBar1 = Make("BossBarFrame", active: false);
        var skillText = Make("SkillText");
        var notices = skillText.AddComponent<TextSkill>();
        notices.text = skillText.AddComponent<TextMeshProUGUI>();
        notices.air = row.notice == "air";
        notices.fire = row.notice == "fire";
        notices.water = row.notice == "water";
        var restart = Make("RestartPanel", active: false);
        restart.AddComponent<RestartMenu>().thisScene = "level" + n;
        Make("RestartAnimation", parent: restart).AddComponent<Animator>();
        var fade = Make("SahneGeciş");
        var transition = fade.AddComponent<SahneGeciş>();
        transition.anim = fade.AddComponent<Animator>();
        transition.image = Make("FadeImage", parent: fade, active: false);
        transition.level = row.next;

        // The player.
        var player = Make("mainchar", 0f, 0.5f, 0f, tag: "Player");
        Box(player, 1f, 1f, 1f, false);
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var animator = player.AddComponent<Animator>();
        Make("Cube.003", 0f, 0.5f, 0f, player);
        Make("DashEffect", 0f, 0.5f, 0f, player, active: false);
        var skillShot = Make("SkillShot", 0f, 0.5f, 1.5f, player);
        Box(Make("Yakın", 0f, 0.5f, 1f, player, tag: "Yakın"), 1f, 1f, 1f, true);
        var control = player.AddComponent<Control>();
        control.ground = 1 << GroundLayer;
        control.enemy = 1 << EnemyLayer;
        control.speed = 6f;
        control.CamHeight = 10f;
        control.controlCheck = controlCheck;
        control.attackCheck = attackCheck;
        control.mouseEffect = mouseEffect;
        control.animator = animator;
        control.atkSound = Clip("Attack");
        control.dashSound = Clip("Dash");
        var abilities = player.AddComponent<Abilities>();
        abilities.water = row.water;
        abilities.fire = row.fire;
        abilities.air = row.air;
        abilities.waterskill_obj = waterSkill;
        abilities.fireskill_obj = fireSkill;
        abilities.airskill_obj = airSkill;
        abilities.earthskill_obj = earthSkill;
        abilities.SkillShot = skillShot.transform;
        abilities.ground = 1 << GroundLayer;
        abilities.death_effect = deathEffect;
        abilities.deathSound = Clip("Death");
        abilities.player = player;
        abilities.titanScale = new Vector3(1f, 1f, 1f);
        abilities.RestartMenu = restart;
        abilities.anim = animator;
        abilities.charBar = charBar;

        var pauseObject = Make("PauseMenu");
        var pause = pauseObject.AddComponent<PauseMenu>();
        pause.pauseMenu_obj = Make("PausePanel", parent: pauseObject, active: false);
        pause.player = player;
        pause.music = music;

        // Spawners: trigger boxes that the player walks into.
        var enemySpawner = Make("EnemySpawner", 0f, 0.5f, 15f);
        Box(enemySpawner, 4f, 4f, 4f, true);
        var spawner = enemySpawner.AddComponent<Spawner>();
        spawner.small = true;
        spawner.creature = enemy;
        var bossSpawnerObject = Make("BossSpawner", 0f, 0.5f, 40f);
        Box(bossSpawnerObject, 4f, 4f, 4f, true);
        var bossSpawner = bossSpawnerObject.AddComponent<Spawner>();
        bossSpawner.boss = true;
        bossSpawner.creature = bossObject;
        bossSpawner.bossBar = bossBar;
        bossSpawner.bossBar1 = bossBar1;
        var bossMusic = bossSpawnerObject.AddComponent<BossFightMusic>();
        bossMusic.music = music.gameObject;
        bossMusic.bossfightMusic = Clip("BossFight");

        // Puzzles: the gate, the platform and the wall, each opened by breaking its cubes with X.
        var gatePrompt = Make("GatePrompt", active: false);
        var gate = Make("Gate", 25f, 0.5f, 0f, tag: "Gate");
        Box(gate, 2f, 4f, 6f, true);
        var openGate = gate.AddComponent<OpenGate>();
        openGate.text = gatePrompt;
        openGate.skilltext = notices.text;
        for (int i = 1; i <= 2; i++)
        {
            var cube = Make("GateCube" + i, 20f, 0.5f, i == 1 ? 5f : -5f);
            Box(cube, 2f, 4f, 2f, true);
            var breaker = cube.AddComponent<Destroy>();
            breaker.gate = gate;
            breaker.text = gatePrompt;
        }
        var platformPrompt = Make("PlatformPrompt", active: false);
        var builder = Make("PlatformBuilder", -30f, 0.5f, 0f);
        builder.AddComponent<CreatePlatform>().platform = Make("Platform", -30f, 0f, 0f, active: false);
        for (int i = 1; i <= 3; i++)
        {
            var cube = Make("PlatformCube" + i, -20f, 0.5f, 5f * i - 10f);
            Box(cube, 2f, 4f, 2f, true);
            var breaker = cube.AddComponent<DestroyCube>();
            breaker.platform = builder;
            breaker.text = platformPrompt;
        }
        var wallPrompt = Make("WallPrompt", active: false);
        var wallBreaker = Make("WallBreaker", 0f, 0.5f, -25f);
        var wall = Make("Wall", 0f, 0.5f, -25f, tag: "Wall");
        Box(wall, 10f, 4f, 1f, false);
        wallBreaker.AddComponent<Destroywall>().wall = wall;
        for (int i = 1; i <= 3; i++)
        {
            var cube = Make("WallCube" + i, 5f * i - 10f, 0.5f, -18f);
            Box(cube, 2f, 4f, 2f, true);
            if (i == 1)
            {
                var breaker = cube.AddComponent<DestroyCube1>();
                breaker.platform = wallBreaker;
                breaker.text = wallPrompt;
            }
            else
            {
                var breaker = cube.AddComponent<DestroyCubeWall>();
                breaker.platform = wallBreaker;
                breaker.text = wallPrompt;
            }
        }

        // Hazards.
        var lava = Make("Lava", -20f, 0.5f, -20f);
        Box(lava, 3f, 4f, 3f, true);
        lava.AddComponent<Lava>();
        var trapBase = Make("TrapBase", 20f, 0.5f, -20f);
        trapBase.AddComponent<AudioSource>();
        var trap = Make("Trap", 20f, 0.5f, -20f, trapBase);
        Box(trap, 2f, 4f, 2f, true);
        var trapHit = trap.AddComponent<breaking>();
        trapHit.damage = 20f;
        trapHit.sound = Clip("Trap");
        var eye = Make("EyeOfShooting", 30f, 1.5f, 20f);
        Box(eye, 10f, 4f, 10f, true);
        eye.AddComponent<EyeOfShooting>().projectile = projectile;
    }
}
