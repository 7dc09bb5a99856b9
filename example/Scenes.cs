// The host's part that the Unity player plays for the real game: it builds the loading screen
// (level 0), the game scene (level 1) and the prefabs the scripts load, and turns the headset.
// Art and sound are blank placeholders. The tests build their scenes here too.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>The loading screen's tip, kept after its level is gone.</summary>
    public static UnityEngine.UI.Text tip;

    static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 150f;
        Engine.prefsFile = "progress.prefs";
        Setup();
        Engine.Run(0.05f);
        Console.WriteLine("Tip: " + tip.text);
        Engine.Run(seconds, () =>
        {
            Headset();
            if (Time.frameCount % 60 == 0)
                Console.WriteLine("[{0,4:F0} s] WaveNum \"{1}\"  ResourceCounter {2}  EnergyShieldNum {3}  ItemTimer {4}  SkillTimer {5}", Time.time,
                    Text("WaveNum"), Text("ResourceCounter"), Text("EnergyShieldNum"), Text("ItemTimer"), Text("SkillTimer"));
        });
    }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    /// <summary>Registers the levels and prefabs and asks for level 0, as the player starts.</summary>
    public static void Setup()
    {
        Engine.levels[0] = LoadingScreen;
        Engine.levels[1] = GameScene;

        GameObject laser = Make("Laser", Vector3.zero, null);
        Bullet bullet = laser.AddComponent<Bullet>();
        laser.AddComponent<Rigidbody>();
        Sphere(laser, 0.5f).isTrigger = true;
        laser.AddComponent<Renderer>();
        bullet.spreadTarget = new[] { -1, 1 }.SelectMany(x => new[] { -1, 1 }.Select(y => Make("SpreadTarget", new Vector3(x * 2, y * 2, 10), laser.transform).transform)).ToArray();
        Engine.Prefab("Prefab/Laser", laser);

        for (int i = 1; i <= 7; i++)
        {
            GameObject asteroid = Make("Asteroid" + i, Vector3.zero, null);
            asteroid.tag = "Asteroid";
            asteroid.AddComponent<Asteroid>();
            asteroid.AddComponent<Rigidbody>();
            Sphere(asteroid, 1.5f + i * 0.1f);
            asteroid.AddComponent<Renderer>();
            Engine.Prefab("Prefab/Asteroid" + i, asteroid);
        }

        foreach (string effect in new[] { "Explosion", "Detonator-Insanity", "Lightning Spark" })
        {
            GameObject particles = Make(effect, Vector3.zero, null);
            particles.AddComponent<ParticleSystem>();
            Engine.Prefab("Prefab/" + effect, particles);
        }

        GameObject warn = Make("WarnDanger", Vector3.zero, null);
        warn.AddComponent<FollowFighter>();
        Engine.Prefab("Prefab/WarnDanger", warn);

        Application.LoadLevel(0);
    }

    static void LoadingScreen()
    {
        tip = Make("Tip", Vector3.zero, null).AddComponent<UnityEngine.UI.Text>();
        Make("Loader", Vector3.zero, null).AddComponent<Loader>().desc = tip;
    }

    static void GameScene()
    {
        GameObject ship = Make("SpaceShip", Vector3.zero, null);
        ship.AddComponent<SpaceShip>();
        Sphere(ship, 8f).isTrigger = true;
        GameObject turretObj = Make("turret_1", new Vector3(0f, 1f, 0f), ship.transform);
        Turret turret = turretObj.AddComponent<Turret>();
        RaycastSensor sensor = turretObj.AddComponent<RaycastSensor>();
        sensor.turretObj = turretObj.transform;
        GameObject head = Make("HeadCam", Vector3.zero, turretObj.transform);
        GameObject cam = Make("Camera_left", new Vector3(-0.03f, 0f, 0f), head.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<MainCamSensor>();
        Make("Camera_right", new Vector3(0.03f, 0f, 0f), head.transform).AddComponent<Camera>();

        Make("AsteroidTarget", Vector3.zero, null);
        GameObject area = Make("PartnerArea", new Vector3(-60f, 0f, 0f), null);
        area.AddComponent<CheckInboundObject>();
        Sphere(area, 50f).isTrigger = true;

        GameObject fighter = Make("Fighter", new Vector3(-5.353535f, -3.763137f, -6.399002f), null);
        PartnerAI partner = fighter.AddComponent<PartnerAI>();
        fighter.AddComponent<Rigidbody>();
        partner.turretObj = turretObj.transform;
        partner.LeftRefBullet = Make("LeftRefBullet", new Vector3(-1f, 0f, 1f), fighter.transform).transform;
        partner.LeftTarget = Make("LeftTarget", new Vector3(-1f, 0f, 30f), fighter.transform).transform;
        partner.RightRefBullet = Make("RightRefBullet", new Vector3(1f, 0f, 1f), fighter.transform).transform;
        partner.RightTarget = Make("RightTarget", new Vector3(1f, 0f, 30f), fighter.transform).transform;

        // Ahead and a little to the left of the turret, at a yaw of about 349 degrees.
        GameObject start = Make("Start", new Vector3(-3f, 2f, 15f), null);
        start.tag = "Start";
        Sphere(start, 3f);
        Make("StartText", Vector3.zero, start.transform).AddComponent<TextMesh>();

        foreach (string label in new[] { "WaveNum", "ResourceCounter", "EnergyShieldNum", "ItemTimer" })
            Make(label, Vector3.zero, null).AddComponent<TextMesh>();

        GameObject skill = Make("Skill", Vector3.zero, null);
        skill.AddComponent<Renderer>();
        Make("SkillTimer", Vector3.zero, skill.transform).AddComponent<TextMesh>();
        GameObject bomb = Make("BombEffect", Vector3.zero, null);
        bomb.AddComponent<ParticleSystem>();
        GameObject items = Make("ItemManager", Vector3.zero, null);
        ItemManager itemManager = items.AddComponent<ItemManager>();
        itemManager.skill = skill.transform;
        itemManager.turret = turretObj.transform;
        itemManager.bombEffect = bomb.transform;
        itemManager.items = Textures(5);

        GameObject newSkill = Make("NewSkill", Vector3.zero, null);
        newSkill.AddComponent<Renderer>();
        newSkill.AddComponent<NewSkill>().texture = Textures(3);

        GameObject indicator = Make("Indicator", Vector3.zero, null);
        indicator.AddComponent<GUITexture>();
        sensor.Target = indicator.transform;
        sensor.indicator = Textures(6);

        GameObject spawner = Make("Spawner", Vector3.zero, null);
        spawner.AddComponent<SpawnAsteroid>().turretObj = turretObj.transform;
        turret.spawner = spawner.transform;
        turret.itemManager = items.transform;
        turret.newSkill = newSkill.transform;

        Make("TurretMenu", new Vector3(3f, 0f, 5f), null).AddComponent<ExpandMenu_Ammo>();
        Make("FighterMenu", new Vector3(-3f, 0f, 5f), null).AddComponent<ExpandMenu_Fighter>();
        GameObject stat = Make("Stat", new Vector3(0f, -6.150446f, 5f), null);
        stat.AddComponent<StatScript>();
        foreach (string label in new[] { "Level", "Damage", "Speed" })
            Make(label, Vector3.zero, stat.transform).AddComponent<TextMesh>();
        GameObject upButton = Make("UpButton", new Vector3(0f, -4.879937f, 5f), null);
        upButton.AddComponent<UpgradeButton>();
        Make("Cost", Vector3.zero, upButton.transform).AddComponent<TextMesh>();
    }

    /// <summary>
    /// The player's head, turning at most headSpeed degrees a second: between waves it looks at
    /// Start, during a wave at the nearest asteroid.
    /// </summary>
    public static void Headset()
    {
        GameObject turret = GameObject.Find("turret_1");
        if (turret == null)
            return;
        Transform head = turret.transform;
        GameObject aim = turret.GetComponent<Turret>().isWaveDone ? GameObject.Find("Start")
            : GameObject.FindGameObjectsWithTag("Asteroid").OrderBy(a => (a.transform.position - head.position).sqrMagnitude).FirstOrDefault();
        if (aim == null)
            return;
        Vector3 look = (aim.transform.position - head.position).normalized;
        float angle = (float)(Math.Acos(Math.Min(1f, Vector3.Dot(head.forward, look))) * 180 / Math.PI);
        head.rotation = Quaternion.Slerp(head.rotation, Quaternion.LookRotation(look), angle < 1e-3f ? 1f : headSpeed * Time.deltaTime / angle);
    }

    const float headSpeed = 15f;

    static GameObject Make(string name, Vector3 localPosition, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    static SphereCollider Sphere(GameObject go, float radius)
    {
        SphereCollider collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        return collider;
    }

    static Texture2D[] Textures(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Texture2D(1, 1)).ToArray();
    }
}
