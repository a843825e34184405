// The rules, branches and error paths that the jobs rest on.
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// A score of 2500 equals gun 3's price (3000 − 500 in the gun-shop job test), and the buy is
    /// refused, so a purchase needs more than the price. Gun 2 is then bought, the store no longer
    /// offers GET 500, and reloading Menu reads the flags back into _unlockGuns and the buttons.
    /// </summary>
    [Fact]
    public void AGunCostingTheWholeScoreIsNotBoughtAndBoughtGunsReadBack()
    {
        Game.Start(save: "ScoreVal=2500");
        Game.Do("frames 100", "press PLAY", "frames 40", "press T 1", "frames 60", "press GUN SHOP", "frames 60", "press GUN LOCK 3");
        Assert.Equal(2500, StaticVariables._scoreVal);
        Assert.Equal("1_0_0_0_0_0_0_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
        Game.Do("press GUN LOCK 2", "press STORE", "frames 40");
        Assert.DoesNotContain("[GET 500]", Game.Screen());
        Game.Do("load Menu", "frames 1");
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, MainMenu._menu._gunandLevels._unlockGuns);
        Assert.True(Game.One("EQUIP 2").activeSelf);
        Assert.False(Game.One("GUN LOCK 2").activeSelf);
    }

    /// <summary>
    /// The win raises only theme 2's count and keeps the saved 5 rather than setting it lower.
    /// </summary>
    [Fact]
    public void AWinOpensOnlyTheCurrentThemeAndNeverLowersIt()
    {
        Game.WinLevelOne(theme: 2, save: "UnlockedLevels2=5");
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevels2"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels1"));
        Assert.Equal(3000, PlayerPrefs.GetInt("ScoreVal"));
    }

    /// <summary>
    /// At distance 500 with wind 10 the shot bends 0.1 on each axis, and 0.04 while zoomed. The
    /// first shot misses, and aiming off with the mouse move hits.
    /// </summary>
    [Fact]
    public void WindAndDistanceBendTheShotLessWhileZoomed()
    {
        Game.Play(2, save: "UnlockedLevels1=2");
        Game.Do("press OK", "press START", "frames 1", "key F", "frames 1");
        var bullet = Camera.main.GetComponent<Bullet>();
        var target = Game.One("Target");
        Assert.Equal((.1f, .1f), (bullet.x, bullet.y));
        Assert.False(Game.Dead(target));
        Game.Do("key Z", "frames 1", "key F", "frames 1");
        Assert.Equal((.04f, .04f), (bullet.x, bullet.y));
        Game.Do("key Z", "frames 1", "mouse -1.154 1.148", "frames 150", "key F", "frames 1");
        Assert.True(Game.Dead(target));
    }

    [Fact]
    public void AWrongKillAfterTheLastTargetLeavesNoUnlockAndNoScore()
    {
        // The saved selected gun number is 9. Both targets die, then the talker, running from the
        // last one, is shot; the level ends as a fail with no unlock and no score saved.
        Game.Play(1, save: "SelectedGunNumber=9");
        Game.Do("press START", "mouse -4.36 0", "frames 150", "key F", "frames 1", "mouse 4.36 0", "frames 150", "key F",
            "frames 66", "key F", "frames 200");
        Assert.True(Game.Dead(Game.One("Talker")), "the talker runs from the last target into the line of fire");
        var screen = Game.Screen();
        Assert.Contains("[RETRY]", screen);
        Assert.DoesNotContain("[MISSION COMPLETE]", screen);
        Assert.Equal(GameManager.GameStatus.fail, GameManager._manager._status);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels1"));
        Assert.Equal(0, PlayerPrefs.GetInt("ScoreVal"));
    }

    [Fact]
    public void ASpotterShotWithinItsThreeSecondsDoesNotFailTheLevel()
    {
        // The guard is shot 50 frames after key S, and the level stays in play.
        Game.Play(1);
        Game.Do("press START", "mouse -4.36 0", "frames 150", "key S", "frames 50", "key F", "frames 200");
        Assert.True(Game.Dead(Game.All("Target")[1]));
        Assert.Equal(GameManager.GameStatus.playing, GameManager._manager._status);
        Assert.DoesNotContain("[MISSION FAILED]", Game.Screen());
    }

    [Fact]
    public void OnMobileTheShootButtonFiresAndAClickDoesNot()
    {
        // On mobile a click fires nothing, while the SHOOT button kills the first target.
        Game.Play(1, mobile: true);
        Game.Do("tilt 0 -0.35", "press START", "click", "frames 1");
        Assert.False(Game.Dead(Game.All("Target")[0]));
        Game.Do("press SHOOT");
        Assert.True(Game.Dead(Game.All("Target")[0]));
    }

    [Fact]
    public void TheUnlockAllOfferAnimatesOneTimeInThree()
    {
        // With only gun 1 owned, the shop opened first from the scene shows no offer, and the one
        // opened after BACK and GUN SHOP does.
        Game.Start("GunSelectAfterLevelComplete", save: "UnlockedGuns=1_0_0_0_0_0_0_0_0_0");
        Game.Do("frames 60");
        Assert.DoesNotContain("[GUNS OFFER]", Game.Screen());
        Game.Do("press BACK", "frames 60", "press GUN SHOP", "frames 60");
        Assert.Contains("[GUNS OFFER]", Game.Screen());
    }
}
