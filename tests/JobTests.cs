/*
 * Drives the game end to end through Host, which takes one scripted input per line (press a
 * button, touch down or up, swipe, turn, wait, open a screen) and returns a text dump of the
 * scene. The tests check that dump together with the static PlayerSettings fields. GameTest gives
 * each test a fresh temporary folder through the PERSISTENT_DATA_PATH variable and deletes it on
 * Dispose, so saved progress from one test never reaches another. Each test calls Host.Start
 * first. Tests run one at a time because that variable and PlayerSettings are shared by the whole
 * process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Hunt;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the game from the example's start, in its own persistentDataPath.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty folder and
    /// starts with no saved progress.
    /// </summary>
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        // Set before any Host call so the game saves and loads inside this folder; the share test
        // expects screenshot.png right in it.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        Directory.Delete(folder, true);
    }

    /// <summary>Plays the lines and returns what the last one printed.</summary>
    protected static string Play(params string[] lines)
    {
        // Stays null when no lines are given; each Host.Run overwrites it, so only the last line's
        // output comes back and earlier lines act as setup.
        string shown = null;
        foreach (string line in lines)
            shown = Host.Run(line);
        return shown;
    }

    /// <summary>The radar point's bearing in degrees, clockwise from straight up: where the creature is.</summary>
    protected static double RadarHeading(string screen)
    {
        // Expects a dump entry such as RadarPoint at (3, 4), with x first and y second.
        Match point = Regex.Match(screen, @"RadarPoint at \((\S+), (\S+)\)");
        // Atan2 takes x before y here, so the angle runs from the +y axis toward +x: (0, 10) gives
        // 0, (10, 0) gives 90 and (-10, 0) gives -90, so headings can be negative.
        return Math.Atan2(double.Parse(point.Groups[1].Value), double.Parse(point.Groups[2].Value)) * 180 / Math.PI;
    }

    /// <summary>Swipes from the ball towards a bearing in degrees.</summary>
    protected static void Throw(double heading)
    {
        // The swipe starts at (540, 500); sine gives the x part and cosine the y part, so heading
        // 0 ends at (540, 884) and heading 90 at (756, 500).
        double angle = heading * Math.PI / 180;
        // The touchpad measures in its own widths and heights.
        Play("down 540 500", $"up {540 + 216 * Math.Sin(angle):0.##} {500 + 384 * Math.Cos(angle):0.##}");
    }
}

/// <summary>
/// Each fact follows one player flow across screens and matches markers in the dump such as [Menu],
/// popup: name, or texts: followed by the visible strings joined by |.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartLoadsThemeAndProgressThenShowsMenu()
    {
        // With no save in the fresh folder the start values apply: 5 balls and four empty
        // collection slots marked -1.
        string screen = Host.Start();

        Assert.Contains("[Menu] popup: -", screen);
        Assert.Contains("texts: Dinosaurs | Hunt | Collection | Frames", screen);
        Assert.Equal(5, PlayerSettings.totalBall);
        Assert.Equal(new[] { -1, -1, -1, -1 }, PlayerSettings.collection);
    }

    [Fact]
    public void SettingsDebugButtonsPickHunt3dAndOpenCheckers()
    {
        Host.Start();
        Assert.Contains("popup: SettingsPref", Play("press OnSettings"));

        // OnHunt false in the settings popup, then OnButton -1 to close it, makes the next OnHunt
        // open the 3d hunt.
        Assert.Contains("[Hunt3d]", Play("press OnHunt false", "press OnButton -1", "press OnHunt"));
        // Home waits for the camera's first frames.
        Assert.Contains("[ThemeChecker] popup: -", Play("wait 0.1", "press OnHome", "press OnSettings", "press OnChooseGame"));
        // OnBack leaves the theme checker; the target checker is reached the same way through the
        // settings popup.
        Assert.Contains("[TargetChecker] popup: -", Play("press OnBack", "press OnSettings", "press OnTargetChecker"));
    }

    [Fact]
    public void ThemeCheckerStartsTheChosenThemeAfresh()
    {
        Host.Start();
        // Touching down at (540, 200) in the 2d hunt already spends a ball, giving changed
        // progress for the theme choice to reset.
        Play("press OnHunt", "down 540 200");
        Assert.Equal(4, PlayerSettings.totalBall);

        Assert.Contains("texts: Dinosaurs", Play("wait 0.1", "press OnHome", "open ThemeChecker"));
        // Choosing the theme starts it from its start values, so the spent ball comes back and the
        // menu shows again.
        string screen = Play("press Dinosaurs");

        Assert.Contains("[Menu]", screen);
        Assert.Equal(5, PlayerSettings.totalBall);
    }

    [Fact]
    public void TargetCheckerPagesThroughTargets()
    {
        Host.Start();
        // A page shows name, description and its position out of the four targets; the first is
        // Tyrannosaurus.
        Assert.Contains("texts: Tyrannosaurus | The tyrant lizard king, a huge meat eater. | 1 / 4", Play("open TargetChecker"));

        string screen = Play("press OnNext");

        Assert.Contains("Triceratops", screen);
        Assert.Contains("Creature [triceratops]", screen);
        Assert.Contains("2 / 4", screen);
    }

    [Fact]
    public void FramesPickOpenFrameAndUnlockLockedOneByAd()
    {
        Host.Start();
        // Marking frame 2 open with an unlock time of now makes it pickable without an ad.
        PlayerSettings.isOpenFrames[2] = true;
        PlayerSettings.countdownDT[2] = DateTime.Now;

        Assert.Contains("Content/Frame2/Checkmark", Play("press OnFrames", "press Frame2"));
        Assert.Equal(2, PlayerSettings.activeFrame);

        // Frame 1 is still locked, so pressing it offers the unlock popup instead of picking it.
        Assert.Contains("popup: FrameGetPref", Play("press Frame1"));
        // OnButton 0 accepts the offer: the ad unlocks frame 1, makes it active and shows the
        // new-frame popup.
        string screen = Play("press OnButton 0");

        Assert.Contains("popup: FrameNewPref", screen);
        // The countdown starts just under 24 hours; the last seconds digit is left unmatched so a
        // few elapsed seconds still pass.
        Assert.Contains("| 23 : 59 : 5", screen);
        Assert.Equal(1, PlayerSettings.activeFrame);
        Assert.Contains("[Hunt]", Play("press OnButton 0"));
    }

    [Fact]
    public void FrameUnlockExpiresAfter24HoursAndAnotherOpenFrameIsPicked()
    {
        Host.Start();
        PlayerSettings.isOpenFrames[0] = true;
        // 25 hours back is past the 24-hour unlock, so opening the frames screen locks frame 0
        // again and moves the active frame to frame 3, the one still open.
        PlayerSettings.countdownDT[0] = DateTime.Now.AddHours(-25);
        PlayerSettings.isOpenFrames[3] = true;
        PlayerSettings.countdownDT[3] = DateTime.Now;
        PlayerSettings.activeFrame = 0;

        string screen = Play("press OnFrames");

        Assert.Contains("Content/Frame0/Lock", screen);
        Assert.Contains("Content/Frame3/Checkmark", screen);
        Assert.Equal(3, PlayerSettings.activeFrame);
        Assert.False(PlayerSettings.isOpenFrames[0]);
    }

    [Fact]
    public void Hunt2dAimedThrowCatchesIntoCollectionAndOpensInfo()
    {
        Host.Start();
        // The 4.1-second wait is enough for a creature to show on the radar, which the assert
        // checks.
        string screen = Play("press OnHunt", "wait 4.1");
        Assert.Contains("Radar/RadarPoint at", screen);
        // Read before the throw so the collection can be checked against the creature that was on
        // the radar.
        int creature = PlayerSettings.activeCreature;

        Throw(RadarHeading(screen));
        // The throw spends a ball at once; Info only shows after the 2.5-second wait.
        Assert.Equal(4, PlayerSettings.totalBall);
        screen = Play("wait 2.5");

        Assert.Contains("[Info]", screen);
        // A first catch goes into slot 0 with a count of 1, and the other slots stay empty.
        Assert.Equal(new[] { creature, -1, -1, -1 }, PlayerSettings.collection);
        Assert.Equal(1, PlayerSettings.catched[0]);

        // Turned just past the creature, so it is a little left of straight up; a throw a little right still reaches it.
        Play($"turn {RadarHeading(Play("press OnClose", "wait 4.1")) + 3:0.##}");
        // Throw(3) ends the swipe at about (551.31, 883.47), a little right of straight up.
        Throw(3);
        Assert.Contains("[Info]", Play("wait 2.5"));
    }

    [Fact]
    public void Hunt2dCreatureInSightWhenTurnedToItAndMissResumes()
    {
        Host.Start();
        // The creature's bearing from the radar, used below to turn the view toward it and away
        // from it.
        double heading = RadarHeading(Play("press OnHunt", "wait 4.1"));

        // Turned to the bearing the creature is in the view; turned the opposite way it is not.
        Assert.Contains("View/Creature [", Play($"turn {heading:0}"));
        Assert.DoesNotContain("View/Creature [", Play($"turn {heading + 180:0}"));

        // A swipe straight right, bearing 90, misses, and the miss plays the close sound.
        Assert.Contains("sound: close", Play("down 540 500", "up 900 500"));
        string screen = Play("wait 1");
        Assert.Contains("[Hunt]", screen);
        Assert.Contains("texts: X4", screen);
        // After the miss the hunt resumes with one ball fewer and the ball back at its start
        // position.
        Assert.Contains("Ball at (0, -760)", screen);
        Assert.Contains("[Menu]", Play("press OnHome"));

        // Without the camera system, Home still leaves.
        UnityEngine.Object.Destroy(GameObject.Find("WebCamSystem"));
        Assert.Contains("[Menu]", Play("press OnHunt", "press OnHome"));
    }

    [Fact]
    public void Hunt2dWithoutBallsOffersAdThatGivesBalls()
    {
        Host.Start();
        // With no balls, touching the ball offers an ad instead of throwing.
        PlayerSettings.totalBall = 0;

        Assert.Contains("popup: BallGetPref", Play("press OnHunt", "down 540 200"));
        string screen = Play("press OnButton 0");

        Assert.Contains("popup: BallGotPref", screen);
        // The ad gives three balls, shown as X3.
        Assert.Contains("texts: X3", screen);
        Assert.Contains("popup: -", Play("press OnButton 0"));
    }

    [Fact]
    public void Hunt3dSpawnSwipeAndHitOpensInfo()
    {
        Host.Start();
        // Set after Host.Start and before OnHunt, so the next hunt opens the 3d scene.
        GameConfig.Instance.is2d = false;
        // In 3d the creature is a spawned Dinosaur(Clone) whose dump entry names its image.
        Assert.Contains("Dinosaur(Clone) [", Play("press OnHunt", "wait 4.1"));

        // A second swipe while the ball flies spends nothing.
        Assert.Contains("texts: Keep search... | 4", Play("swipe 540 300 600 900", "swipe 540 300 600 900"));
        // The thrown ball's Rigidbody has gravity on; RuleTests checks that it stays off when
        // nothing is thrown.
        Assert.True(UnityEngine.Object.FindObjectsOfType<EasyThrowing>()[0].GetComponent<Rigidbody>().useGravity);
        // hit reports the ball striking the creature; Info follows after the 2.1-second wait.
        string screen = Play("hit", "wait 2.1");

        Assert.Contains("[Info]", screen);
        // The collection started empty, so the catch lands in slot 0.
        Assert.Equal(PlayerSettings.activeCreature, PlayerSettings.collection[0]);
    }

    [Fact]
    public void Hunt3dWithoutBallsOffersAdThatGivesBalls()
    {
        Host.Start();
        GameConfig.Instance.is2d = false;
        PlayerSettings.totalBall = 0;

        Assert.Contains("popup: BallGetPref", Play("press OnHunt", "swipe 540 300 540 900"));
        string screen = Play("press OnButton 0");

        Assert.Contains("popup: BallGotPref", screen);
        // The ad's three balls show in the 3d hint text.
        Assert.Contains("texts: Keep search... | 3", screen);

        // Without the camera system, the ad is still offered and Home still leaves.
        UnityEngine.Object.Destroy(GameObject.Find("WebCamSystem"));
        // Balls are emptied again so the swipe in the hunt reopened after the camera system is
        // gone must offer the ad once more.
        PlayerSettings.totalBall = 0;
        // OnButton 0 first closes the got-balls popup; the 0.1-second wait comes before Home, as
        // in the settings test.
        Assert.Contains("popup: BallGetPref", Play("press OnButton 0", "wait 0.1", "press OnHome", "press OnHunt", "swipe 540 300 540 900"));
        Assert.Contains("popup: BallGotPref", Play("press OnButton 0"));
        Assert.Contains("[Menu]", Play("press OnButton 0", "press OnHome"));
    }

    [Fact]
    public void InfoSharesScreenshotWithStoreLink()
    {
        Host.Start();
        // Creature 1 is Triceratops, so the info page shows that name.
        PlayerSettings.activeCreature = 1;
        Assert.Contains("texts: Photo | Make a photo | Triceratops", Play("open Info"));

        string shown = Play("press OnShare");

        // Sharing writes screenshot.png into the persistent data folder and passes it with the
        // message and store link; the stubbed plug-in logs whether that file exists.
        Assert.Contains("share: I caught a dinosaur! https://play.google.com/store/apps/details?id=com.example.hunt | image: " + folder + "/screenshot.png (exists)", shown);
        // Closing Info after a catch returns to the hunt, while InfoCollection returns to the
        // collection.
        Assert.Contains("[Hunt]", Play("press OnClose"));
    }

    [Fact]
    public void InfoCollectionSharesAndReturnsToCollection()
    {
        Host.Start();
        PlayerSettings.activeCreature = 2;
        Assert.Contains("texts: Stegosaurus", Play("open InfoCollection"));

        Assert.Contains("share: I caught a dinosaur!", Play("press OnShare"));
        Assert.True(File.Exists(Path.Combine(folder, "screenshot.png")));
        Assert.Contains("[Collection]", Play("press OnClose"));
    }

    [Fact]
    public void ProgressIsKeptAcrossRestart()
    {
        Host.Start();
        // The spent ball is saved in this test's folder.
        Play("press OnHunt", "down 540 200");

        // The second start loads that save instead of the defaults, so four balls remain.
        Host.Start();

        Assert.Contains("texts: X4", Play("press OnHunt"));
    }
}
