/*
 * Checks game rules at their edges through the same scripted Host and fresh folder as JobTests:
 * where a catch is stored, which touches and swipes count as throws, where target paging stops and
 * that a dismissed popup gives nothing.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void RepeatCatchCountsUpAndNewCatchTakesFirstFreeSlot()
    {
        Host.Start();
        Play("press OnHunt");
        int creature = PlayerSettings.activeCreature;
        // (creature + 1) % 4 is another creature, e.g. 3 gives 0, so the hunted creature sits in
        // slot 1 with an earlier count of 2.
        PlayerSettings.collection = new[] { (creature + 1) % 4, creature, -1, -1 };
        PlayerSettings.catched = new[] { 1, 2, 0, 0 };

        // A repeat catch only raises that slot's count from 2 to 3; the collection is unchanged.
        Play("press OnCatchTarget", "wait 2.1");
        Assert.Equal(new[] { 1, 3, 0, 0 }, PlayerSettings.catched);

        GameConfig.Instance.is2d = false;
        string screen = Play("press OnClose", "wait 4.1");
        // Listed in creature number order, so the index of the image named in the 3d spawn's dump
        // entry is its creature number.
        string[] images = { "tyrannosaurus", "triceratops", "stegosaurus", "velociraptor" };
        int spawned = Array.FindIndex(images, image => screen.Contains("Dinosaur(Clone) [" + image + "]"));
        PlayerSettings.collection = new[] { (spawned + 1) % 4, -1, -1, -1 };
        PlayerSettings.catched = new[] { 1, 0, 0, 0 };

        Play("swipe 540 300 600 900", "hit");
        // The new creature takes slot 1, the first free one, with count 1.
        Assert.Equal(new[] { (spawned + 1) % 4, spawned, -1, -1 }, PlayerSettings.collection);
        Assert.Equal(new[] { 1, 1, 0, 0 }, PlayerSettings.catched);
    }

    [Fact]
    public void TouchesOutsideBallStripAreIgnored()
    {
        Host.Start();
        Play("press OnHunt");

        // Presses at x 900, at x 180 or at y 1600 fall outside the ball, so no ball is spent and
        // X5 stays.
        Assert.Contains("texts: X5", Play("down 900 200", "up 900 600"));
        Assert.Contains("texts: X5", Play("down 180 200", "up 180 600"));
        Assert.Contains("texts: X5", Play("down 540 1600", "up 540 1800"));
        Assert.Equal(5, PlayerSettings.totalBall);
    }

    [Fact]
    public void DownwardSwipeThrowsNothing()
    {
        Host.Start();
        GameConfig.Instance.is2d = false;

        // From y 900 down to y 300 is downward, unlike the throwing swipes from 300 to 900, so no
        // ball is spent and gravity stays off.
        Assert.Contains("texts: Keep search... | 5", Play("press OnHunt", "swipe 540 900 540 300"));
        Assert.False(UnityEngine.Object.FindObjectsOfType<Hunt.EasyThrowing>()[0].GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void TargetCheckerPrevAndNextStopAtTheEnds()
    {
        Host.Start();

        // OnPrevious on the first page stays on 1 / 4; four OnNext from there stop at 4 / 4.
        Assert.Contains("1 / 4", Play("open TargetChecker", "press OnPrevious"));
        Assert.Contains("Velociraptor | A small, fast hunter with a sickle claw. | 4 / 4", Play("press OnNext", "press OnNext", "press OnNext", "press OnNext"));
    }

    [Fact]
    public void DismissedPopupShowsNoAd()
    {
        Host.Start();
        PlayerSettings.totalBall = 0;

        // OnButton -1 dismisses the offer: no ad plays, balls stay 0 and frame 1 stays locked.
        Assert.Contains("popup: -", Play("press OnHunt", "down 540 200", "press OnButton -1"));
        Assert.Equal(0, PlayerSettings.totalBall);

        Assert.Contains("popup: -", Play("press OnHome", "press OnFrames", "press Frame1", "press OnButton -1"));
        Assert.False(PlayerSettings.isOpenFrames[1]);
    }
}
