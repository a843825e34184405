// One test for each job of shared/JOBS.md, played from the start as the player plays it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh game with Game.Start, Game.Play or Game.WinLevelOne and drives it with
/// Game.Do commands. It then checks the screen text, the output log, PlayerPrefs, StaticVariables
/// or objects in the scene.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The bar is about half full after 25 frames, and 30 more frames bring the Menu scene, so
    /// loading ends within 55 frames; the other tests wait 100 frames before pressing a menu
    /// button.
    /// </summary>
    [Fact]
    public void LoadingFillsTheBarThenOpensTheMenu()
    {
        Game.Start();
        Game.Do("frames 25");
        var screen = Game.Screen();
        Assert.Contains("scene: Loading", screen);
        Assert.Matches("Percentage: (49|50)%", screen);
        // Precision 0 rounds both values to whole numbers, so the bullet only has to sit at 400 to
        // the nearest unit.
        Assert.Equal(400, Game.One("Bullet").transform.localPosition.x, 0);
        Game.Do("frames 30");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// Three starts: an empty save, the after-level shop scene opened directly, and a save that
    /// already holds a score and a chosen gun.
    /// </summary>
    [Fact]
    public void AFreshSaveOwnsGunOneAndOpensLevelOneOfEachTheme()
    {
        Game.Start();
        Game.Do("frames 100");
        // Ten flags joined by underscores, one per gun, with only the first owned.
        Assert.Equal("1_0_0_0_0_0_0_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
        Assert.All(new[] { 1, 2, 3 }, theme => Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels" + theme)));

        Game.Start("GunSelectAfterLevelComplete");
        Game.Do("frames 60");
        // Gun 2 is not owned on an empty save, so its equip button is absent.
        Assert.DoesNotContain("[EQUIP 2]", Game.Screen());

        // The save keys are stored before the game starts and are read back unchanged. The stored
        // gun number is one below the button number, since pressing EQUIP 3 in the gun test saves
        // 2.
        Game.Start(save: "ScoreVal=5000 SelectedGunNumber=4");
        Game.Do("frames 100");
        Assert.Contains("Score: 5000", Game.Screen());
        Assert.Equal(4, StaticVariables._selectedGunNumber);
    }

    /// <summary>
    /// Every page hides the title's PLAY button while it is open; the theme page returns with BACK,
    /// and the store and settings pages with HOME.
    /// </summary>
    [Fact]
    public void TitlePagesOpenAndReturn()
    {
        Game.Start();
        Game.Do("frames 100", "press PLAY", "frames 40");
        var screen = Game.Screen();
        Assert.Contains("[T 1]", screen);
        Assert.DoesNotContain("[PLAY]", screen);
        Game.Do("press BACK", "frames 40");
        Assert.Contains("[PLAY]", Game.Screen());
        // Each pair names a page and a button that shows only on that page.
        foreach (var (page, button) in new[] { ("STORE", "[HOME]"), ("SETTINGS", "[TILT]") })
        {
            Game.Do("press " + page, "frames 40");
            screen = Game.Screen();
            Assert.Contains(button, screen);
            Assert.DoesNotContain("[PLAY]", screen);
            Game.Do("press HOME", "frames 40");
            Assert.Contains("[PLAY]", Game.Screen());
        }
    }

    /// <summary>
    /// There are three themes: two NEXT presses reach theme 3, where NEXT is gone, and two PREV
    /// presses come back to theme 1, where PREV is gone; no frames run between the presses.
    /// </summary>
    [Fact]
    public void ThemesBrowseBetweenTheEnds()
    {
        Game.Start();
        Game.Do("frames 100", "press PLAY", "frames 40", "press NEXT", "press NEXT");
        var screen = Game.Screen();
        Assert.Contains("[T 3] theme 3 picture", screen);
        Assert.Contains("[THEME NAME] theme 3 name", screen);
        Assert.DoesNotContain("[NEXT]", screen);
        Game.Do("press PREV", "press PREV");
        screen = Game.Screen();
        Assert.Contains("[T 1] theme 1 picture", screen);
        Assert.DoesNotContain("[PREV]", screen);
        Assert.Contains("[NEXT]", screen);
    }

    [Fact]
    public void TiltSettingChoosesHowAMobileAims()
    {
        Game.Start();
        Game.Do("frames 100", "press SETTINGS", "frames 40", "press TILT");
        Assert.Contains("[TILT] tilt off", Game.Screen());
        Assert.False(StaticVariables.tilting);

        // Game.Play begins again. In this round the 100-pixel touch drag leaves the yaw at 0 and
        // only the tilt turns it, reaching 10 degrees after 20 frames.
        Game.Play(1, mobile: true);
        Game.Do("press START", "touch began 400 240", "frames 1", "touch moved 500 240", "frames 1");
        Assert.Equal(0, Game.Yaw(), 0);
        Game.Do("tilt 0.5 -0.35", "frames 20");
        Assert.Equal(10, Game.Yaw(), 0);

        // This round presses TILT on the title before playing. The same drag then sets rotationX
        // to 22.5, checked to one decimal place.
        Game.Play(1, mobile: true, onTitle: new[] { "press SETTINGS", "frames 40", "press TILT", "press HOME", "frames 40" });
        Game.Do("press START", "tilt 0.5 -0.35", "touch began 400 240", "frames 1", "touch moved 500 240", "frames 1");
        Assert.Equal(22.5f, Camera.main.GetComponent<CameraController>().rotationX, 1);
    }

    /// <summary>
    /// The save opens three levels of theme 1, so locks start at level 4. Theme 2 has no saved
    /// count and shows a lock from level 2, while its level 1 still loads.
    /// </summary>
    [Fact]
    public void MissionsPastTheUnlockedCountAreLocked()
    {
        Game.Start(save: "UnlockedLevels1=3");
        Game.Do("frames 100", "press PLAY", "frames 40", "press T 1", "frames 60");
        var screen = Game.Screen();
        Assert.Contains("[LEVEL 15]", screen);
        Assert.DoesNotContain("[LOCK 3]", screen);
        Assert.Contains("[LOCK 4]", screen);
        Game.Do("press LEVEL 4", "frames 60");
        // The press lands on the lock lying over the level button, so the scene stays Menu.
        Assert.Contains("LOCK 4 is over LEVEL 4", Game.Output);
        Assert.Equal("Menu", Application.loadedLevelName);
        Game.Do("press BACK", "frames 40", "press NEXT", "press T 2", "frames 60");
        Assert.Contains("[LOCK 2]", Game.Screen());
        Game.Do("press LEVEL 1", "frames 60");
        Assert.Equal("Theme2", Application.loadedLevelName);
        Assert.Equal(1, StaticVariables._levelNumber);
    }

    /// <summary>
    /// Gun 4 is refused at a score of 3000 and gun 3 is bought, leaving 500, so gun 3 costs 3000 −
    /// 500 = 2500; its flag is the third in the saved string.
    /// </summary>
    [Fact]
    public void AGunBoughtAndEquippedSetsTheReloadOfShots()
    {
        Game.Start(save: "ScoreVal=3000");
        Game.Do("frames 100", "press PLAY", "frames 40", "press T 1", "frames 60");
        // The GET 500 offer shows on the first visit to the missions page and not after coming
        // back.
        Assert.Contains("[GET 500]", Game.Screen());
        Game.Do("press BACK", "frames 40");
        Assert.DoesNotContain("[GET 500]", Game.Screen());
        Game.Do("press T 1", "frames 60", "press GUN SHOP", "frames 60");
        var screen = Game.Screen();
        Assert.Contains("[UNLOCK ALL GUNS]", screen);
        Assert.Contains("[GET 500]", screen);
        Game.Do("press GUN LOCK 4");
        Assert.Equal(3000, StaticVariables._scoreVal);
        Game.Do("press GUN LOCK 3");
        Assert.Equal(500, PlayerPrefs.GetInt("ScoreVal"));
        Assert.Equal("1_0_1_0_0_0_0_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
        screen = Game.Screen();
        Assert.Contains("[EQUIP 3]", screen);
        Assert.DoesNotContain("[GUN LOCK 3]", screen);
        Assert.Contains("Score: 500", screen);
        Game.Do("press EQUIP 3");
        // The saved gun number is one below the button number.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedGunNumber"));

        Game.Do("press BACK", "frames 60", "press LEVEL 1", "frames 60", "press START", "frames 1", "key F", "frames 1");
        // Gun 3's reload time of 2.6 is read from the Bullet on the main camera after a first
        // shot.
        Assert.Equal(2.6f, Camera.main.GetComponent<Bullet>().bulletReloadTime);
        var guard = Game.All("Target")[1];
        // The mouse move turns the aim from the first target to the guard. The guard survives a
        // shot 120 frames after the first and dies to one 10 frames later, so the reload ends
        // between those points.
        Game.Do("mouse -4.36 0", "frames 120", "key F", "frames 1");
        Assert.False(Game.Dead(guard));
        Game.Do("frames 10", "key F", "frames 1");
        Assert.True(Game.Dead(guard));
    }

    /// <summary>
    /// Level 1's briefing names its two targets and keeps time stopped until START. Level 2 first
    /// shows a help board, and its OK brings back START with the distance and wind.
    /// </summary>
    [Fact]
    public void TheBriefingWaitsAndTheHelpBoardShowsOnce()
    {
        Game.Play(1);
        var screen = Game.Screen();
        Assert.Contains("Level No: Level : 1", screen);
        Assert.Contains("Description: Kill the man in the hat / Don't let the guard with the gun see you", screen);
        Assert.Equal(2, GameManager._manager.targetCountOnLevel);
        Assert.Equal(0, Time.timeScale);
        Game.Do("press START");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[SHOOT]", Game.Screen());

        Game.Play(2, save: "UnlockedLevels1=2");
        screen = Game.Screen();
        Assert.Contains("[HELP]", screen);
        Assert.DoesNotContain("[START]", screen);
        Game.Do("press OK");
        screen = Game.Screen();
        Assert.Contains("[START]", screen);
        Assert.Contains("Hint: Distance: 500", screen);
        Assert.Contains("Wind: 10", screen);
        // Reloading Theme1 does not bring the help board back.
        Game.Do("load Theme1", "frames 1");
        Assert.DoesNotContain("[HELP]", Game.Screen());
    }

    /// <summary>
    /// A mouse move of 2 gives a yaw of 10, but a further 20 only reaches 30, so the yaw stops
    /// there rather than growing with the input. Z zooms to a field of view of 20 and sets
    /// sensitivityX to 2.5, and ZOOM returns to 40, each after 100 frames.
    /// </summary>
    [Fact]
    public void TheMouseAimsWithinLimitsAndZoomEases()
    {
        Game.Play(1);
        Game.Do("press START", "mouse 2 0", "frames 150");
        Assert.Equal(10, Game.Yaw(), 0);
        Game.Do("mouse 20 0", "frames 150");
        Assert.Equal(30, Game.Yaw(), 0);
        Game.Do("key Z", "frames 100");
        Assert.Equal(20, Camera.main.fieldOfView);
        Assert.Equal(2.5f, Camera.main.GetComponent<CameraController>().sensitivityX);
        Game.Do("press ZOOM", "frames 100");
        Assert.Equal(40, Camera.main.fieldOfView);
    }

    /// <summary>
    /// The first shot kills Target[0] where the aim starts and kicks the field of view to 44. It
    /// also leaves blood, a shot sound and a fall sound. A click at the second target 100 frames
    /// later only plays the reload sound, and one 60 frames after that kills it.
    /// </summary>
    [Fact]
    public void AShotKillsWithBloodKickAndSoundsThenWaitsToReload()
    {
        Game.Play(1);
        Game.Do("press START", "frames 1", "key F", "frames 1");
        Assert.True(Game.Dead(Game.All("Target")[0]));
        Assert.Equal(44, Camera.main.fieldOfView, 0);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Assert.NotNull(GameObject.Find("ShootSound(Clone)"));
        Assert.Contains("(sound) fall", Game.Output);
        Game.Do("mouse -4.36 0", "frames 100", "click", "frames 1");
        Assert.False(Game.Dead(Game.All("Target")[1]));
        Assert.NotNull(GameObject.Find("ReloadSound(Clone)"));
        Game.Do("frames 60", "click", "frames 1");
        Assert.True(Game.Dead(Game.All("Target")[1]));
    }

    /// <summary>
    /// Winning level 1 from an empty save pays 3000, opens level 2 of theme 1 and saves both. N
    /// MISSION then leads to the after-level shop with level number 2.
    /// </summary>
    [Fact]
    public void KillingEveryTargetWinsAndOpensTheNextLevel()
    {
        Game.WinLevelOne();
        var screen = Game.Screen();
        Assert.Contains("[MISSION COMPLETE]", screen);
        Assert.Contains("Reward: Reward :3000", screen);
        Assert.Contains("(sound) win music", Game.Output);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels1"));
        Assert.Equal(3000, PlayerPrefs.GetInt("ScoreVal"));
        Game.Do("press N MISSION", "frames 60");
        Assert.Equal("GunSelectAfterLevelComplete", Application.loadedLevelName);
        Assert.Equal(2, StaticVariables._levelNumber);
    }

    /// <summary>
    /// Killing someone who is not a target fails the level with the wrong-guy reason. Time still
    /// runs 110 frames after the shot, has stopped 100 frames later, and RETRY brings back the
    /// briefing. The second round fails with the missed-opportunity reason 160 frames after key S.
    /// </summary>
    [Fact]
    public void AWrongKillOrASpotterFailsTheLevel()
    {
        Game.Play(1);
        Game.Do("press START", "mouse 0.716 0", "frames 150", "key F", "frames 110");
        var screen = Game.Screen();
        Assert.Contains("[MISSION FAILED]", screen);
        Assert.Contains("Fail Reason: YOU KILLED A WRONG GUY", screen);
        Assert.Contains("(sound) fail music", Game.Output);
        Assert.Equal(1, Time.timeScale);
        Game.Do("frames 100");
        Assert.Equal(0, Time.timeScale);
        Game.Do("press RETRY", "frames 60");
        Assert.Contains("[START]", Game.Screen());

        Game.Play(1);
        Game.Do("press START", "key S", "frames 160");
        Assert.Contains("Fail Reason: YOU MISSED YOUR OPPORTUNITY", Game.Screen());
    }

    /// <summary>
    /// On level 3 a shot from the starting aim completes the level. Turned slightly, the shot kills
    /// only Target[0] and the level fails with the missed-opportunity reason, so both targets must
    /// fall to one bullet.
    /// </summary>
    [Fact]
    public void OneBulletMustTakeBothTargets()
    {
        Game.Play(3, save: "UnlockedLevels1=3");
        Game.Do("press START", "frames 1", "press SHOOT", "frames 200");
        Assert.Contains("[MISSION COMPLETE]", Game.Screen());

        Game.Play(3, save: "UnlockedLevels1=3");
        Game.Do("press START", "mouse 0.44 0", "frames 150", "press SHOOT", "frames 150");
        Assert.True(Game.Dead(Game.All("Target")[0]));
        Assert.False(Game.Dead(Game.All("Target")[1]));
        Assert.Contains("Fail Reason: YOU MISSED YOUR OPPORTUNITY", Game.Screen());
    }

    /// <summary>
    /// Pausing stops time and swaps SCOPE for RESUME until RESUME is pressed.
    /// </summary>
    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        Game.Play(1);
        Game.Do("press START", "frames 1", "press PAUSE");
        Assert.Equal(0, Time.timeScale);
        var screen = Game.Screen();
        Assert.Contains("[RESUME]", screen);
        Assert.DoesNotContain("[SCOPE]", screen);
        Game.Do("press RESUME");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[SCOPE]", Game.Screen());
    }

    /// <summary>
    /// Within 50 frames of START, level 1's characters walk, climb, rock, dance and talk, and each
    /// shows only its own things.
    /// </summary>
    [Fact]
    public void CharactersGoAboutTheirBusinessAndWearTheirThings()
    {
        Game.Play(1);
        var cover = Game.One("Cover").transform;
        var climber = Game.One("Climber");
        Game.Do("press START", "frames 50");
        Assert.True(Game.One("Walker").transform.position.x > 21);
        Assert.True(climber.transform.position.y > 5.7f);
        Assert.NotEqual(0, cover.localRotation.z);
        Assert.Equal(true, Game.Animated(Game.One("Dancer"), "Dancing"));
        Assert.Equal(true, Game.Animated(Game.One("Listener"), "TellingSecret"));
        Assert.Contains("(sound) voices", Game.Output);
        // Target[0] has its hat shown and its knife hidden, while the Psycho shows the knife.
        Assert.True(Wears(Game.All("Target")[0], "hat"));
        Assert.False(Wears(Game.All("Target")[0], "knife"));
        Assert.True(Wears(Game.One("Psycho"), "knife"));

        Game.Do("mouse -0.818 1.333", "frames 150");
        Assert.True(Game.One("Walker").transform.position.x < 24);
        Game.Do("key F", "frames 1");
        float shotAt = climber.transform.position.y;
        Game.Do("frames 20");
        // Once shot, the climber drops more than 1 unit within 20 frames.
        Assert.True(climber.transform.position.y < shotAt - 1);

        Game.Play(1);
        cover = Game.One("Cover").transform;
        Game.Do("press START", "mouse 1.892 0", "frames 150", "key F", "frames 1");
        float rocked = cover.localRotation.z;
        Game.Do("frames 20");
        // After a shot at the cover, its rotation no longer changes over 20 frames.
        Assert.Equal(rocked, cover.localRotation.z);
    }

    /// <summary>
    /// Picks the one object named thing whose parent's parent is the character and says whether it
    /// is drawn; Single throws unless exactly one such object exists.
    /// </summary>
    static bool Wears(GameObject character, string thing) =>
        Engine.objects.Single(g => g.name == thing && g.transform.parent.parent == character.transform).GetComponent<Renderer>().enabled;

    /// <summary>
    /// A shot makes the talker run past z 35 within 50 frames, while the dancer does not run until
    /// key S.
    /// </summary>
    [Fact]
    public void ScaredCharactersRunToTheEndPoint()
    {
        Game.Play(1);
        Game.Do("press START", "frames 1", "key F", "frames 50");
        var talker = Game.One("Talker");
        Assert.Equal(true, Game.Animated(talker, "SlowRun"));
        Assert.True(talker.transform.position.z > 35);
        Assert.Equal(false, Game.Animated(Game.One("Dancer"), "SlowRun"));
        Game.Do("key S", "frames 1");
        Assert.Equal(true, Game.Animated(Game.One("Dancer"), "SlowRun"));
    }

    /// <summary>
    /// Menu music and play-area music have played by the briefing. The voices source loops at
    /// volume 0.1 and is silenced when the level fails.
    /// </summary>
    [Fact]
    public void MusicFollowsThePlaceAndVoicesStopWhenTheLevelEnds()
    {
        Game.Play(1);
        Assert.Contains("(sound) menu music", Game.Output);
        Assert.Contains("(sound) play area music", Game.Output);
        var voices = Game.One("New Game Object").GetComponent<AudioSource>();
        Assert.True(voices.isPlaying && voices.loop);
        Assert.Equal(.1f, voices.volume);
        Game.Do("press START", "key S", "frames 160");
        Assert.Contains("(sound) fail music", Game.Output);
        Assert.Equal(0, voices.volume);
    }

    /// <summary>
    /// The save already opens three levels of theme 2. After the win, N MISSION opens the shop with
    /// the score, and BACK shows theme 1's missions with level 2 now open. THEME 2 switches to
    /// theme 2's three open levels, and its level 3 loads Theme2.
    /// </summary>
    [Fact]
    public void TheAfterLevelMenuOpensOnTheShopThenTheMissions()
    {
        Game.WinLevelOne(save: "UnlockedLevels2=3");
        Game.Do("press N MISSION", "frames 100");
        var screen = Game.Screen();
        Assert.Contains("[GUN LOCK 2]", screen);
        Assert.Contains("Score: 3000", screen);
        Game.Do("press BACK", "frames 60");
        screen = Game.Screen();
        Assert.Contains("[THEME 2]", screen);
        Assert.Contains("[LOCK 3]", screen);
        Assert.DoesNotContain("[LOCK 2]", screen);
        Game.Do("press THEME 2", "frames 60");
        screen = Game.Screen();
        Assert.DoesNotContain("[LOCK 3]", screen);
        Assert.Contains("[LOCK 4]", screen);
        Game.Do("press LEVEL 3", "frames 60");
        Assert.Equal("Theme2", Application.loadedLevelName);
    }

    /// <summary>
    /// A held mouse drag of 50 up moves the level list to y 0.3 and no further, and one of 50 down
    /// brings it back to 0. On mobile, a 200-pixel touch swipe stops at the same 0.3; all checks
    /// are to two decimal places.
    /// </summary>
    [Fact]
    public void TheLevelListSwipesWithinItsLimits()
    {
        string[] toMissions = { "frames 100", "press PLAY", "frames 40", "press T 1", "frames 60" };
        Game.Start();
        Game.Do(toMissions);
        var list = Game.One("Level List").transform;
        Game.Do("mouse 0 50 held", "frames 200");
        Assert.Equal(.3f, list.position.y, 2);
        Game.Do("mouse 0 -50 held", "frames 200");
        Assert.Equal(0, list.position.y, 2);

        Game.Start(mobile: true);
        Game.Do(toMissions);
        Game.Do("touch began 400 100", "frames 1", "touch moved 400 300", "frames 200");
        Assert.Equal(.3f, Game.One("Level List").transform.position.y, 2);
    }

    /// <summary>
    /// In the BulletTest scene a click drops a marker at about (1.6, 1.6), checked to one decimal
    /// place.
    /// </summary>
    [Fact]
    public void TheTestShooterMarksWhereItsBentRayLands()
    {
        Game.Start("BulletTest");
        Game.Do("frames 1", "click", "frames 1");
        var marker = Game.One("Marker(Clone)").transform.position;
        Assert.Equal(1.6, marker.x, 1);
        Assert.Equal(1.6, marker.y, 1);
    }

    /// <summary>
    /// Values written by the promo command while the gun shop is open show at once: the score of
    /// 9000 and the owned gun 2. On return, the missions list is open up to level 5.
    /// </summary>
    [Fact]
    public void ProgressSavedElsewhereShowsAtOnce()
    {
        Game.Start();
        Game.Do("frames 100", "press PLAY", "frames 40", "press T 1", "frames 60", "press GUN SHOP", "frames 60",
            "promo ScoreVal=9000 UnlockedGuns=1_1_0_0_0_0_0_0_0_0 UnlockedLevels1=5");
        var screen = Game.Screen();
        Assert.Contains("Score: 9000", screen);
        Assert.Contains("[EQUIP 2]", screen);
        Game.Do("press BACK", "frames 60");
        screen = Game.Screen();
        Assert.DoesNotContain("[LOCK 5]", screen);
        Assert.Contains("[LOCK 6]", screen);
    }
}
