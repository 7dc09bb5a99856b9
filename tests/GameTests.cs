using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and Settings are static: one test at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        Unload();
        Settings.turretLevel = Settings.fighterLevel = Settings.waveLevel = 1;
        Settings.tachyStone = 0;
        Application.systemLanguage = SystemLanguage.English;
        // A fixed seed makes the random draws repeat between runs, which the exact counts and
        // positions below rely on.
        UnityEngine.Random.seed = 1;
        Scenes.Setup();
    }

    // Lets Settings.Load read the saved progress again, as at the program's start.
    static void Unload() { typeof(Settings).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false); }

    static void OpenGame()
    {
        // Loads level 1, then gives it 0.05 s of frames before a test looks at the scene.
        Application.LoadLevel(1);
        Engine.Run(0.05f);
    }

    /// <summary>
    /// GameObject.Find gives null for an unknown name, so a wrong name here fails with a
    /// NullReferenceException and not an assertion.
    /// </summary>
    static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    static string Text(string name) { return Scenes.Text(name); }

    static GameObject Spawn(string prefab, Vector3 position)
    {
        // Instantiate hands back the copy of what it was given, so the cast holds only for prefabs
        // that load as a GameObject.
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), position, Quaternion.identity);
    }

    // A still asteroid that only lasers can remove.
    static Asteroid Target(Vector3 position, float hp)
    {
        Asteroid asteroid = Spawn("Prefab/Asteroid1", position).GetComponent<Asteroid>();
        // The hp is set after the spawn, so it replaces whatever the prefab started with.
        asteroid.hp = hp;
        asteroid.Pause();
        return asteroid;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Passes when the two points are less than 0.01 apart.
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    [Theory]
    [InlineData(SystemLanguage.Korean, "^[^a-zA-Z]*[가-힣]")]
    [InlineData(SystemLanguage.Unknown, "^[A-Z][ -~]+$")]
    public void LoadingScreenShowsATipAndLoadsTheGame(SystemLanguage language, string tip)
    {
        // No OpenGame here: the scene from Scenes.Setup alone, run for 0.05 s, has to show the
        // tip, bring in SpaceShip and be rid of Loader.
        Application.systemLanguage = language;
        Engine.Run(0.05f);
        // The Korean pattern wants a Hangul syllable before any Latin letter; Unknown has to give
        // printable ASCII that opens with a capital, as the English tips do.
        Assert.Matches(tip, Scenes.tip.text);
        Assert.NotNull(GameObject.Find("SpaceShip"));
        Assert.Null(GameObject.Find("Loader"));
    }

    [Fact]
    public void GameSceneOpensFromSavedProgress()
    {
        // The saved progress is in PlayerPrefs before OpenGame, so what the scene shows comes from
        // the saved values and not from the constructor's level 1.
        PlayerPrefs.SetInt("WAVE LEVEL", 25);
        PlayerPrefs.SetInt("TACHY STONE", 7);
        OpenGame();
        Assert.Equal("Wave 25", Text("WaveNum"));
        Assert.Equal("Start", Text("StartText"));
        Assert.Equal("50", Text("EnergyShieldNum"));
        Assert.Equal("7", Text("ResourceCounter"));
        // isWaveDone true means the turret sits between waves, waiting for Start.
        Assert.True(Get<Turret>("turret_1").isWaveDone);
    }

    [Theory]
    [InlineData(4, 1)]
    [InlineData(5, 2)]
    [InlineData(15, 3)]
    [InlineData(25, 4)]
    public void ItemManagerUnlocksItemsByWaveLevel(int wave, int items)
    {
        // The pairs place the second unlock at wave 5 (wave 4 gives one item) and give three items
        // at 15 and four at 25.
        PlayerPrefs.SetInt("WAVE LEVEL", wave);
        OpenGame();
        ItemManager manager = Get<ItemManager>("ItemManager");
        // itemTable is private, so its length is read by reflection.
        Assert.Equal(items, ((ArrayList)typeof(ItemManager).GetField("itemTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager)).Count);
    }

    [Fact]
    public void GazeOnStartCountsDownAndStartsTheWave()
    {
        OpenGame();
        // Scenes.Headset runs in each frame of the 12 s, standing in for a head that keeps looking
        // at Start.
        Engine.Run(12f, Scenes.Headset);
        Assert.False(Get<Turret>("turret_1").isWaveDone);
        Assert.Equal("", Text("WaveNum"));
        // Gaze and touch (see TouchOnStartStartsTheWave) both leave Start at this same point once
        // the wave is under way.
        Near(new Vector3(17f, -5.368941f, -1.808846f), GameObject.Find("Start").transform.position);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Asteroid"));
    }

    [Fact]
    public void LookingAwayCancelsTheCountdown()
    {
        OpenGame();
        Transform turret = GameObject.Find("turret_1").transform;
        RaycastSensor sensor = Get<RaycastSensor>("turret_1");
        // Away onto PartnerArea, then onto nothing.
        foreach (float yaw in new[] { 270f, 200f })
        {
            // The yaw from the pass before is undone here, so each pass starts by looking at
            // Start.
            turret.LookAt(GameObject.Find("Start").transform);
            Engine.Run(0.3f);
            // After 0.3 s on Start the indicator shows the second texture; once the turret has
            // looked away for 2 s it is back to the first and no wave has begun.
            Assert.Same(sensor.indicator[1], Get<GUITexture>("Indicator").texture);
            turret.localEulerAngles = new Vector3(0f, yaw, 0f);
            Engine.Run(2f);
            Assert.Same(sensor.indicator[0], Get<GUITexture>("Indicator").texture);
            Assert.True(Get<Turret>("turret_1").isWaveDone);
        }
    }

    [Fact]
    public void TouchOnStartStartsTheWave()
    {
        OpenGame();
        GameObject.Find("turret_1").transform.LookAt(GameObject.Find("Start").transform);
        // 640, 360 is the middle of the stub camera's 1280 by 720 screen; Local turns it into (0,
        // 0, 1), so a ray from it runs straight along a perspective camera's forward direction.
        Engine.Touch(new Vector2(640f, 360f), TouchPhase.Began);
        Engine.Run(0.05f);
        Assert.False(Get<Turret>("turret_1").isWaveDone);
        Assert.Equal("", Text("WaveNum"));
        Near(new Vector3(17f, -5.368941f, -1.808846f), GameObject.Find("Start").transform.position);
    }

    [Fact]
    public void AWaveSpawnsItsAsteroidsThenEndsAndSavesTheNextLevel()
    {
        OpenGame();
        Vector3 start = GameObject.Find("Start").transform.position;
        Turret turret = Get<Turret>("turret_1");
        turret.StartWave();
        // StartWave is called directly here, so Start is put where a started wave leaves it; the
        // final Near checks that the end of the wave brings it back.
        GameObject.Find("Start").transform.position = new Vector3(17f, -5.368941f, -1.808846f);
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        // The action runs in each frame; seen.Add is true only the first time an asteroid appears,
        // so each asteroid is counted and checked once. The hp rule gives 11 for mass 4 and 77 for
        // mass 10.
        Engine.Run(61.9f, () =>
        {
            foreach (GameObject o in GameObject.FindGameObjectsWithTag("Asteroid").Where(seen.Add))
                Assert.Equal((int)((o.rigidbody.mass - 3) * 11), o.GetComponent<Asteroid>().hp);
        });
        // Wave 1 has to send exactly 25 asteroids within 61.9 s and still be running then.
        Assert.Equal(25, seen.Count);
        Assert.False(turret.isWaveDone);
        // 0.2 s more ends the wave, which saves the next level, 2, and shows it.
        Engine.Run(0.2f);
        Assert.True(turret.isWaveDone);
        Assert.Equal(2, PlayerPrefs.GetInt("WAVE LEVEL"));
        Assert.Equal("Wave 2", Text("WaveNum"));
        Near(start, GameObject.Find("Start").transform.position);

        // Near wave 80 the sizes still stop at the largest, mass 10.
        Settings.waveLevel = 79;
        // Settings.waveLevel is set straight away, so this wave runs at level 79 without a reload.
        turret.StartWave();
        Engine.Run(2f);
        Assert.All(GameObject.FindGameObjectsWithTag("Asteroid"), o => Assert.InRange(o.rigidbody.mass, 4f, 10f));
    }

    [Fact]
    public void WaveDoneAtAnUnlockLevelShowsTheNewSkill()
    {
        PlayerPrefs.SetInt("WAVE LEVEL", 14);
        OpenGame();
        // Finishing wave 14 raises the level to 15, one of the unlock levels, so the NewSkill sign
        // turns on with its second texture.
        Get<Turret>("turret_1").WaveDone();
        Assert.Equal(15, PlayerPrefs.GetInt("WAVE LEVEL"));
        Assert.True(Get<Renderer>("NewSkill").enabled);
        Assert.Same(Get<NewSkill>("NewSkill").texture[1], Get<Renderer>("NewSkill").material.mainTexture);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TurretKillPaysAStoneAndSavesIt(bool triggerLaser)
    {
        ((GameObject)Resources.Load("Prefab/Laser")).GetComponent<SphereCollider>().isTrigger = triggerLaser;
        OpenGame();
        // The prefab's laser collider is switched between trigger and solid before the scene
        // opens, so a kill has to pay out through both the trigger and the collision message.
        Asteroid asteroid = Target(new Vector3(-0.5f, 1f, 10f), 12f);
        Get<Turret>("turret_1").StartWave();
        Engine.Run(1f);
        Assert.True(asteroid == null);
        Assert.Equal("1", Text("ResourceCounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("TACHY STONE"));
    }

    // The turret's damage to a still asteroid ahead of it over the given seconds.
    static float TurretDamage(float seconds)
    {
        Asteroid asteroid = Target(new Vector3(-0.5f, 1f, 10f), 1000f);
        float hp = asteroid.hp;
        Engine.Run(seconds);
        // The target is destroyed so that it can't soak up later shots; its hp field can still be
        // read through the reference the method holds.
        UnityEngine.Object.Destroy(asteroid.gameObject);
        return hp - asteroid.hp;
    }

    [Fact]
    public void TurretFiresAtItsLevelsDamageAndRate()
    {
        PlayerPrefs.SetInt("TURRET LEVEL", 3);
        OpenGame();
        Get<Turret>("turret_1").StartWave();
        // At level 3 a hit does 10 (see SettingsRulesByLevel), so 270 to 290 allows about 28 hits
        // in 4 s.
        Assert.InRange(TurretDamage(4f), 270f, 290f);
    }

    [Fact]
    public void ItemsRunOnTheTurretForTheirTimeAndRepeat()
    {
        OpenGame();
        Get<Turret>("turret_1").StartWave();
        // The first item is due about 30 s into the wave, so after 31 s the item timer reads 0.
        Engine.Run(31f);
        Assert.Equal("0", Text("ItemTimer"));
        Engine.Run(1.5f);
        // The item runs with a 10 s skill timer; while it runs, the damage range is about 200 in 4
        // s, against 95 to 105 (about 20 hits of 5 at level 1) without it.
        Assert.Equal("10", Text("SkillTimer"));
        Assert.InRange(TurretDamage(4f), 195f, 205f);
        // The 4 s of TurretDamage and these 6 s use up the item's 10 s.
        Engine.Run(6f);
        Assert.Equal("0", Text("SkillTimer"));
        Engine.Run(2f);
        // 2 s after the item ends, the item timer has started over at 30 and the damage is back to
        // the level 1 rate.
        Assert.Equal("30", Text("ItemTimer"));
        Assert.InRange(TurretDamage(4f), 95f, 105f);
        Get<Turret>("turret_1").WaveDone();
        Engine.Run(3f);
        // The item timer read 30 at 44.5 s and had 4 s of TurretDamage to fall to 26; reading 26
        // again 3 s after WaveDone means it counts no further once the wave is done.
        Assert.Equal("26", Text("ItemTimer"));
        Assert.Equal("0", Text("SkillTimer"));
    }

    [Fact]
    public void ResetStopsTheRunningItem()
    {
        OpenGame();
        Get<Turret>("turret_1").StartWave();
        Engine.Run(33f);
        // At 33 s the first item is running; after Reset, the damage over 4 s has to be the plain
        // level 1 rate.
        Get<ItemManager>("ItemManager").Reset();
        Engine.Run(0.5f);
        Assert.InRange(TurretDamage(4f), 95f, 105f);
    }

    // Damage to a near and a far asteroid in line ahead of the turret, from a wave's first 2 s.
    static float[] ShotsThroughTwo(System.Action<Turret> mode)
    {
        Turret turret = Get<Turret>("turret_1");
        turret.StartWave();
        mode(turret);
        // Both targets sit on the same line ahead of the turret, at z 10 and z 20, so the far one
        // is hit only by shots that get past the near one.
        Asteroid near = Target(new Vector3(-0.5f, 1f, 10f), 1000f), far = Target(new Vector3(-0.5f, 1f, 20f), 1000f);
        Engine.Run(2f);
        turret.WaveDone();
        Engine.Run(1.5f);
        UnityEngine.Object.Destroy(near.gameObject);
        UnityEngine.Object.Destroy(far.gameObject);
        return new[] { 1000f - near.hp, 1000f - far.hp };
    }

    [Fact]
    public void PiercingShotsHitEachAsteroidOnceAndSpreadShotsSplitInFour()
    {
        OpenGame();
        float[] piercing = ShotsThroughTwo(t => t.StartPiercingMode());
        // Piercing shots reach the far asteroid too, and both have to lose exactly the same hp,
        // about 10 hits of 5 in the 2 s.
        Assert.InRange(piercing[0], 45f, 55f);
        Assert.Equal(piercing[0], piercing[1]);
        float[] spread = ShotsThroughTwo(t => t.StartSpreadMode());
        // Spread shots give the near asteroid about twice the piercing damage and never reach the
        // far one.
        Assert.InRange(spread[0], 90f, 110f);
        Assert.Equal(0f, spread[1]);
    }

    [Fact]
    public void BombDestroysEveryAsteroidWhenItsTimeEnds()
    {
        PlayerPrefs.SetInt("WAVE LEVEL", 25);
        OpenGame();
        // Wave 25 unlocks all four items, so the bomb is among those generated.
        Get<ItemManager>("ItemManager").StartItemGen();
        Target(new Vector3(-30f, 0f, 0f), 1000f);
        // The loop runs up to 8 minutes, a minute at a time, until the bomb effect has played.
        for (int i = 0; i < 8 && !Get<ParticleSystem>("BombEffect").isPlaying; i++)
            Engine.Run(60f);
        Assert.True(Get<ParticleSystem>("BombEffect").isPlaying);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Asteroid"));
        Assert.Equal("1", Text("ResourceCounter"));
    }

    [Fact]
    public void PartnerChasesAndShootsTheNearestAsteroidAndParksBetweenWaves()
    {
        PlayerPrefs.SetInt("FIGHTER LEVEL", 3);
        OpenGame();
        Transform fighter = GameObject.Find("Fighter").transform;
        Vector3 basePos = new Vector3(-5.353535f, -3.763137f, -6.399002f);
        Near(basePos, fighter.position);
        Asteroid asteroid = Target(new Vector3(-40f, 0f, 0f), 1000f);
        Get<Turret>("turret_1").StartWave();
        Engine.Run(3f);
        // Every fighter hit takes exactly GetFighterDamage, so the hp lost is a whole multiple of
        // it.
        Assert.Equal(0f, (1000f - asteroid.hp) % Settings.GetFighterDamage());
        Assert.True(asteroid.hp < 1000f);
        // The fighter has to end up nearer the asteroid than its parking point is.
        Assert.True((fighter.position - asteroid.transform.position).magnitude < (basePos - asteroid.transform.position).magnitude);
        Get<Turret>("turret_1").WaveDone();
        // One 0.05 s frame after WaveDone the fighter is back at its parking point.
        Engine.Run(0.05f);
        Near(basePos, fighter.position);
    }

    [Fact]
    public void NearestInboundAsteroidPassesOverDestroyedOnes()
    {
        OpenGame();
        CheckInboundObject area = Get<CheckInboundObject>("PartnerArea");
        Assert.Null(area.GetNearest(GameObject.Find("Fighter").transform));
        GameObject gone = new GameObject("Gone");
        UnityEngine.Object.Destroy(gone);
        Engine.Run(0.05f);
        // The destroyed object is put into the list by hand, so GetNearest has to step over it and
        // return the live asteroid.
        area.targetAsteroids.Add(gone);
        Asteroid asteroid = Target(new Vector3(-40f, 0f, 0f), 1000f);
        Engine.Run(0.05f);
        Assert.Same(asteroid.transform, area.GetNearest(GameObject.Find("Fighter").transform));
    }

    [Fact]
    public void HitsCostShieldAndShakeTheShipAndZeroShieldEndsTheGame()
    {
        OpenGame();
        GameObject ship = GameObject.Find("SpaceShip");
        // The asteroid flies straight at the ship, at the origin, at 40 units a second.
        Spawn("Prefab/Asteroid1", new Vector3(-11f, 0f, 0f)).rigidbody.velocity = new Vector3(40f, 0f, 0f);
        Engine.Run(0.05f);
        // One hit costs 10 of the shield's 50 and shakes the ship; 0.6 s later it is back at the
        // origin, and 1 s after that the shield reads 50 again.
        Assert.Equal("40", Text("EnergyShieldNum"));
        Assert.NotEqual(Vector3.zero.x, ship.transform.position.x);
        Engine.Run(0.6f);
        Near(Vector3.zero, ship.transform.position);
        Engine.Run(1f);
        Assert.Equal("50", Text("EnergyShieldNum"));

        // With the shield set to 5, a second hit takes it to zero.
        ship.GetComponent<SpaceShip>().SetHP(5);
        Spawn("Prefab/Asteroid1", new Vector3(-12f, 0f, 0f)).rigidbody.velocity = new Vector3(40f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.Equal("Game Over", Text("WaveNum"));
        Engine.Run(5.1f);
        // 5.1 s after Game Over there is a different SpaceShip object and the text is back to Wave
        // 1, so the scene has been loaded again.
        Assert.NotSame(ship, GameObject.Find("SpaceShip"));
        Assert.Equal("Wave 1", Text("WaveNum"));
    }

    [Fact]
    public void UpgradeMenusSlideInWithStatsAndCostAndOut()
    {
        PlayerPrefs.SetInt("TURRET LEVEL", 2);
        OpenGame();
        Transform stat = GameObject.Find("Stat").transform, button = GameObject.Find("UpButton").transform;
        Get<ExpandMenu_Ammo>("TurretMenu").OnSelect();
        Engine.Run(1.2f);
        // After 1.2 s the slide-in is over and these are the y positions it ends at; the values at
        // the end of the test are where the slide-out leaves them.
        Assert.Equal(0.55244f, stat.position.y, 3);
        Assert.Equal(-2.1108f, button.position.y, 3);
        // At level 2, GetTurretDamage is 7.5 (see SettingsRulesByLevel), and the menu shows it as
        // 7.
        Assert.Equal(new[] { "Turret Level 2", "DAMAGE 7", "SPEED     60", "100" }, new[] { Text("Level"), Text("Damage"), Text("Speed"), Text("Cost") });
        Get<ExpandMenu_Ammo>("TurretMenu").OnUnselect();
        // OnUnselect empties the four texts at once, before the menu has slid out.
        Assert.Equal(new[] { "", "", "", "" }, new[] { Text("Level"), Text("Damage"), Text("Speed"), Text("Cost") });
        Engine.Run(1.2f);
        Assert.Equal(-6.150446f, stat.position.y, 3);
        Assert.Equal(-4.879937f, button.position.y, 3);
        Get<ExpandMenu_Fighter>("FighterMenu").DoUpdateContents();
        // DoUpdateContents fills in the same four texts with the fighter's stats at level 1.
        Assert.Equal(new[] { "Fighter Level 1", "DAMAGE 5", "SPEED     150", "200" }, new[] { Text("Level"), Text("Damage"), Text("Speed"), Text("Cost") });
    }

    [Fact]
    public void SettingsRulesByLevel()
    {
        // Assert.Equal enumerates these Select calls, and each call sets Settings.turretLevel, so
        // the level is 3 once the line is done. Cost doubles with each level and damage grows by
        // 2.5.
        Assert.Equal(new[] { 50, 100, 200 }, new[] { 1, 2, 3 }.Select(l => { Settings.turretLevel = l; return Settings.GetTurretUpgradeCost(); }));
        Assert.Equal(new[] { 5f, 7.5f, 10f }, new[] { 1, 2, 3 }.Select(l => { Settings.turretLevel = l; return Settings.GetTurretDamage(); }));
        // Read at turret level 3, left there by the lines above.
        Assert.Equal(70f, Settings.GetTurretSpeed());
        Settings.fighterLevel = 2;
        // At fighter level 2 the speed is 300, double the 150 the fighter menu shows at level 1.
        Assert.Equal(400, Settings.GetFighterUpgradeCost());
        Assert.Equal(7.5f, Settings.GetFighterDamage());
        Assert.Equal(300f, Settings.GetFighterSpeed());
    }

    [Fact]
    public void SettingsSaveLoadOnceAndReset()
    {
        Settings.Load();
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Settings.waveLevel, Settings.turretLevel, Settings.fighterLevel, Settings.tachyStone });
        Settings.waveLevel = 6;
        Settings.tachyStone = 30;
        Settings.SaveWaveLevel();
        Settings.SaveMoney();
        PlayerPrefs.SetInt("TURRET LEVEL", 4);
        // A second Load does nothing, so the 4 saved in PlayerPrefs doesn't reach turretLevel
        // until Unload clears the loaded flag.
        Settings.Load();
        Assert.Equal(1, Settings.turretLevel);
        Unload();
        Settings.Load();
        Assert.Equal(new[] { 6, 4, 30 }, new[] { Settings.waveLevel, Settings.turretLevel, Settings.tachyStone });
        // ResetData takes every value back to level 1 with no stones.
        Settings.ResetData();
        Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Settings.waveLevel, Settings.turretLevel, Settings.fighterLevel, Settings.tachyStone });
    }

    [Fact]
    public void TouchpadsTurnADragIntoAxisValuesAndThrowableOnesCoast()
    {
        OpenGame();
        GameObject cam = new GameObject("TouchCamera");
        cam.AddComponent<Camera>().orthographic = true;
        GameObject padObject = new GameObject("Pad");
        // The pad sits under an orthographic camera, so screen points map to world points without
        // depending on depth.
        padObject.transform.parent = cam.transform;
        CNTouchpad pad = padObject.AddComponent<CNTouchpad>();
        CNThrowableTouchpad throwable = padObject.AddComponent<CNThrowableTouchpad>();
        Vector2 reported = Vector2.zero;
        pad.ControllerMoved += v => reported = v;
        // The touch begins at x 100 and moves 200 pixels to the right, which reads 1 on the plain
        // pad.
        Engine.Touch(new Vector2(100f, 100f), TouchPhase.Began);
        Engine.Frame();
        Engine.Touch(new Vector2(300f, 100f), TouchPhase.Moved);
        Engine.Frame();
        Assert.Equal(1f, pad.CurrentAxisValues.x, 4);
        Assert.Equal(1f, reported.x, 4);
        // The throwable pad reads 0.9 while the finger moves and 0.81 one frame after release,
        // each a factor 0.9 of the value before; 1 s later it has come to rest at 0.
        Assert.Equal(0.9f, throwable.CurrentAxisValues.x, 4);
        Engine.Touch(new Vector2(300f, 100f), TouchPhase.Ended);
        Engine.Frame();
        Assert.Equal(0f, pad.CurrentAxisValues.x);
        Assert.Equal(0.81f, throwable.CurrentAxisValues.x, 4);
        Engine.Run(1f);
        Assert.Equal(0f, throwable.CurrentAxisValues.x);
    }

    [Fact]
    public void LabelsAndMenuWidgetsFollowTheirRules()
    {
        OpenGame();
        Transform cam = Camera.main.transform;
        GameObject fighter = new GameObject("Target");
        fighter.transform.position = cam.position + cam.forward * 10f;
        FollowFighter label = new GameObject("Label").AddComponent<FollowFighter>();
        label.target = fighter.transform;
        label.offset = Vector3.zero;
        MoveItem item = new GameObject("Item").AddComponent<MoveItem>();
        MenuScript menu = new GameObject("Menu").AddComponent<MenuScript>();
        CircleSliderThumb thumb = new GameObject("Thumb").AddComponent<CircleSliderThumb>();
        thumb.radius = 2f;
        GameObject progress = new GameObject("Progress");
        progress.AddComponent<Renderer>();
        progress.AddComponent<CircularProgress>().timeToComplete = 1;
        Engine.Frame();
        // A target 10 units straight ahead is at viewport point (0.5, 0.5, 10) in
        // WorldToViewportPoint, and the label is placed at that point.
        Near(new Vector3(0.5f, 0.5f, 10f), label.transform.position);
        item.OnSelect();
        Engine.Run(0.8f);
        // In 0.8 s the item slides 1.5 to the left, and it slides back once it is unselected.
        Near(new Vector3(-1.5f, 0f, 0f), item.transform.position);
        item.OnUnselect();
        Engine.Run(0.8f);
        Near(Vector3.zero, item.transform.position);
        // The menu turns to face down along the camera.
        Near(-cam.up, menu.transform.forward);
        thumb.OnSliderChange(0.25f);
        // Slider value 0.25, a quarter of the way round, puts the thumb at minus the 2-unit radius
        // on x.
        Near(new Vector3(-2f, 0f, 0f), thumb.transform.localPosition);
        // By now more than the one second to complete has passed, so the cutoff has reached 1.
        Assert.True(progress.renderer.material.GetFloat("_Cutoff") >= 1f);
        label.clampToScreen = true;
        fighter.transform.position = cam.position + cam.forward * 10f + cam.TransformDirection(new Vector3(100f, 0f, 0f));
        Engine.Frame();
        // The target, 100 units to the side at depth 10, has a viewport x far past 1 (about 5.4 at
        // the default 60° view), and the clamp holds the label at 0.95.
        Assert.Equal(0.95f, label.transform.position.x, 4);
        UnityEngine.Object.Destroy(fighter);
        Engine.Run(0.05f);
        // Destroying the label's target takes the label with it.
        Assert.True(label == null);
    }

    [Fact]
    public void NewSkillButtonMoverAndExplosionsPlayAndClearUp()
    {
        OpenGame();
        NewSkill sign = Get<NewSkill>("NewSkill");
        Assert.False(sign.renderer.enabled);
        // ShowBomb shows the sign with its third texture.
        sign.ShowBomb();
        Assert.Same(sign.texture[2], sign.renderer.material.mainTexture);
        Assert.True(sign.renderer.enabled);

        GameObject buttonObject = new GameObject("Button");
        buttonObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 4f;
        buttonObject.AddComponent<SphereCollider>();
        buttonObject.AddComponent<Button>().effectToPlay = ((GameObject)Resources.Load("Prefab/Explosion")).transform;
        // The button sits 4 units straight ahead, on the ray from the middle of the screen; the
        // explosion has not appeared 0.3 s after the touch, and has 0.2 s later.
        Engine.Touch(new Vector2(640f, 360f), TouchPhase.Began);
        Engine.Run(0.3f);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        GameObject moverObject = new GameObject("Mover");
        moverObject.AddComponent<Renderer>();
        Mover mover = moverObject.AddComponent<Mover>();
        // With its end at z -5, the mover passes z -2 within 0.5 s and is gone 0.6 s after that.
        mover.end = -5f;
        Engine.Run(0.5f);
        Assert.True(moverObject.transform.position.z < -2f);
        Engine.Run(0.6f);
        Assert.True(mover == null);

        Asteroid asteroid = Target(new Vector3(-30f, 0f, 0f), 1000f);
        mover = new GameObject("Mover").AddComponent<Mover>();
        mover.gameObject.AddComponent<Renderer>();
        Engine.Frame();
        // Explosion hides both renderers at once and removes both objects within 5.1 s.
        asteroid.Explosion();
        mover.Explosion();
        Assert.False(asteroid.renderer.enabled || mover.renderer.enabled);
        Engine.Run(5.1f);
        Assert.True(asteroid == null && mover == null);
    }

    [Fact]
    public void AsteroidPausesResumesSlowsAndLeavesAtTheLine()
    {
        OpenGame();
        GameObject rock = Spawn("Prefab/Asteroid1", new Vector3(-30f, 0f, -40.5f));
        Asteroid asteroid = rock.GetComponent<Asteroid>();
        rock.rigidbody.velocity = new Vector3(0f, 0f, -10f);
        asteroid.Pause();
        // While paused, the asteroid keeps its place at z -40.5 even though it has a velocity.
        Engine.Run(0.5f);
        Assert.Equal(-40.5f, rock.transform.position.z, 3);
        asteroid.Resume();
        Engine.Run(0.05f);
        // Once resumed, one 0.05 s step at 10 a second takes it to about z -41, and it is gone.
        Assert.True(asteroid == null);

        rock = Spawn("Prefab/Asteroid1", new Vector3(-30f, 0f, -25f));
        asteroid = rock.GetComponent<Asteroid>();
        rock.rigidbody.velocity = new Vector3(0f, 0f, -10f);
        asteroid.Slow();
        Engine.Run(1f);
        asteroid.Slow();
        Engine.Run(1.9f);
        // Through two Slow calls and 2.9 s, the asteroid is still at z -25; 1.7 s later it is
        // gone.
        Assert.Equal(-25f, rock.transform.position.z, 3);
        Engine.Run(1.7f);
        Assert.True(asteroid == null);

        GameObject runner = Spawn("Prefab/Asteroid1", new Vector3(-0.1f, 0f, 30f));
        runner.rigidbody.velocity = new Vector3(1f, 0f, 0f);
        // Moving at 1 a second from x -0.1, in 0.2 s the asteroid reaches about x 0.1, past x 0,
        // and is gone.
        Engine.Run(0.2f);
        Assert.True(runner == null);

        SkillTouch skill = new GameObject("Quit").AddComponent<SkillTouch>();
        float quitAt = Time.time + 0.5f;
        Engine.Run(5f, () => { if (Time.time >= quitAt) skill.skillTouched(0); });
        // The run was set for 5 s; the clock stopping within 0.1 s of the skillTouched(0) call
        // shows that the call ended the run.
        Assert.True(Time.time < quitAt + 0.1f);
    }
}
