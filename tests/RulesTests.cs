/*
 * Plays the level (scene 1), the menu (scene 0) and the tween sample (scene 2) to check the game's
 * rules. These cover how the crate changes with the wave value, what dying does inside and after
 * the tutorial, how the wave maps to player states and drifts over time, and how missing
 * references are reported. They also check AnimationManager, the singleton lookup and Util's range
 * tests. Tests move objects directly and set WavesValue or private fields, then step frames. They
 * compare positions, alphas, scales, scene numbers and captured console output.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrateTests
{
    [Fact]
    public void InDeepSleepTheCrateIsABalloonThatRisesWhileThePlayerTouchesIt()
    {
        Play.Open(1, "frames 1");
        // At wave −4.5, moving the player to 15.2, 0.4 puts it against the crate. After 90 frames
        // the balloon sprite is opaque, the box sprite hidden and the crate kinematic.
        Play.Player.WavesValue = -4.5f;
        Play.MoveTo("Player", 15.2f, 0.4f);
        Play.Do("frames 90");
        Assert.Equal(1, Play.Alpha("Balloon"), 0.001);
        Assert.Equal(0, Play.Alpha("Box"), 0.001);
        Assert.True(Play.Get<Rigidbody2D>("Crate").isKinematic);
        // It rises until it no longer touches the player, then stops.
        Assert.Equal(1.4f, Play.Pos("Crate").y, 0.05);
    }

    [Fact]
    public void ALucidCrateHittingFastRaisesTheWaves()
    {
        Play.Open(1, "frames 1");
        Play.MoveTo("Player", 15.2f, 0.4f);
        // The crate is given a downward speed of 4 above the player. The wave read after one frame
        // rises by 1, within 0.05, by the next frame, and the crate stays non-kinematic.
        Play.Get<Rigidbody2D>("Crate").velocity = new Vector2(0, -4);
        Play.Do("frames 1");
        float wave = Play.Player.WavesValue;
        Play.Do("frames 1");
        Assert.False(Play.Get<Rigidbody2D>("Crate").isKinematic);
        Assert.Equal(wave + 1, Play.Player.WavesValue, 0.05);
    }

    [Fact]
    public void ANightmareCrateIsObsidianAndKillsThePlayer()
    {
        Play.Open(1, "frames 1");
        // At wave 4.5, 31 frames turn the obsidian sprite opaque. Touching the crate then sends
        // the player to 0, 1.4 within two frames, the same point as a death before any checkpoint.
        Play.Player.WavesValue = 4.5f;
        Play.Do("frames 31");
        Assert.Equal(1, Play.Alpha("Obsidian"), 0.001);
        Play.MoveTo("Player", 15.2f, 0.4f);
        Play.Do("frames 2");
        Play.Near(new Vector3(0, 1.4f), Play.Pos("Player"));
    }
}

public class DeathTests
{
    [Fact]
    public void DyingInTheTutorialRespawnsOneUnitAboveTheLastCheckpointWithNoGameOver()
    {
        // Walking right for 191 frames reaches a death that respawns the player at y 1.4, one unit
        // above the checkpoint. 120 more frames show no Deeeeeead sign, and scene 1 is still
        // loaded.
        Play.Open(1, "frames 1; axis Horizontal 1; frames 191; axis Horizontal 0");
        // The frame's walk goes on after the respawn.
        Assert.Equal(2, Play.Pos("Player").x, 0.11);
        Assert.Equal(1.4f, Play.Pos("Player").y, 0.001);
        Play.Do("frames 120");
        Assert.Null(GameObject.Find("Deeeeeead"));
        Assert.Equal(1, Host.Scene);
    }

    [Fact]
    public void DyingInTheTutorialBeforeAnyCheckpointRespawnsAboveTheStart()
    {
        Play.Open(1, "frames 1");
        // Moving the player to 20, 0.4 kills it within one frame. With no checkpoint reached, it
        // reappears at 0, 1.4.
        Play.MoveTo("Player", 20, 0.4f);
        Play.Do("frames 1");
        Play.Near(new Vector3(0, 1.4f), Play.Pos("Player"));
    }

    [Fact]
    public void DyingAfterTheTutorialShowsGameOverAndLoadsTheMenuASecondLater()
    {
        // In this run the player walks left for 25 frames before dying, which the test's name
        // places after the tutorial. 13 frames after the death the Deeeeeead sign has full x
        // scale, 47 more still show scene 1, and the next frame, 61 after the death, loads the
        // menu.
        Play.Open(1, "frames 1; axis Horizontal -1; frames 25; axis Horizontal 0");
        Play.MoveTo("Player", 20, 0.4f);
        Play.Do("frames 13");
        Assert.Equal(1, GameObject.Find("Deeeeeead").transform.localScale.x, 0.001);
        Play.Do("frames 47");
        Assert.Equal(1, Host.Scene);
        Play.Do("frames 1");
        Assert.Equal(0, Host.Scene);
    }

    [Fact]
    public void AWaveAtALossLimitShowsGameOverEvenInTheTutorial()
    {
        Play.Open(1, "frames 1");
        // Setting the wave straight to −5 ends the game with no collision. The menu is loaded 13 +
        // 48 = 61 frames later.
        Play.Player.WavesValue = -5;
        Play.Do("frames 13");
        // The wave stays at the limit, but the sign pops in once.
        Assert.Equal(1, GameObject.Find("Deeeeeead").transform.localScale.x, 0.001);
        Play.Do("frames 48");
        Assert.Equal(0, Host.Scene);
    }
}

public class WaveTests
{
    [Theory]
    [InlineData(-4.5f, PlayerState.DEEP_SLEEP)]
    [InlineData(-4f, PlayerState.DEEP_SLEEP)]
    [InlineData(-2f, PlayerState.DEEP_SLEEP_TO_LUCID)]
    [InlineData(-1f, PlayerState.LUCID)]
    [InlineData(2f, PlayerState.LUCID_TO_NIGHTMARE)]
    [InlineData(4f, PlayerState.NIGHTMARE)]
    public void TheWaveValuePicksOneOfFiveStatesAndTheSharedEndsBelongToThePureStates(float wave, PlayerState state)
    {
        Play.Open(1, "frames 1");
        // Decay is set to 0 so the set value holds for the frame that reads it. The wave is first
        // pushed to the far extreme for one frame, so the state checked comes from a fresh change.
        // In the cases, −4 and 4 both resolve to pure states, not transitions.
        Play.SetField(Play.Player, "waveDecaySpeed", 0f);
        Play.Player.WavesValue = wave > 0 ? -4.5f : 4.5f;
        Play.Do("frames 1");
        Play.Player.WavesValue = wave;
        Play.Do("frames 1");
        Assert.Equal(state, Play.Player.State);
    }

    [Fact]
    public void TheWaveEasesToUpperLimitAboveItAndSinksTowardsTheLowerLossLimitBelowIt()
    {
        Play.Open(1, "frames 1");
        // From 4.5, 600 frames ease the wave down to 3.55. From 2.9, the next 600 frames sink it
        // to −2.1.
        Play.Player.WavesValue = 4.5f;
        Play.Do("frames 600");
        Assert.Equal(3.55f, Play.Player.WavesValue, 0.01);
        Play.Player.WavesValue = 2.9f;
        Play.Do("frames 600");
        Assert.Equal(-2.1f, Play.Player.WavesValue, 0.01);
    }
}

public class MissingReferenceTests
{
    [Fact]
    public void TheCameraWithNoTargetLogsAnErrorAndStaysPut()
    {
        Play.Open(1);
        // With target cleared, the captured frames log the error, and the camera's x stays 0 while
        // the player walks right for 30 frames.
        Play.SetField(Play.Get<FollowObjectBehaviour>("Main Camera"), "target", null);
        string log = Play.Log("frames 1; axis Horizontal 1; frames 30");
        Assert.Contains("Error: FollowObjectBehaviour -> Awake -> target is null", log);
        Assert.Equal(0, Play.Pos("Main Camera").x);
    }

    [Fact]
    public void ATileWithARendererMissingLogsAnErrorAndStops()
    {
        Play.Open(1);
        // With lowModeRenderer cleared, Start logs the error, and the tile's collider is still
        // enabled after 31 frames at wave 4.5.
        Play.SetField(Play.Get<TileController>("Tile"), "lowModeRenderer", null);
        string log = Play.Log("frames 1");
        Assert.Contains("Error: TileController -> Start -> lowModeRenderer reference is null", log);
        Play.Player.WavesValue = 4.5f;
        Play.Do("frames 31");
        Assert.True(Play.Get<Collider2D>("Tile").enabled);
    }
}

public class CallTests
{
    [Fact]
    public void AnimationManagerFadesColourAndAlphaAndScalesWithEaseCallbackAndLoops()
    {
        Play.Open(0, "frames 1");
        int calls = 0;
        // After 30 frames the fades have reached green 0 and alpha 0.25, and both scales have
        // reached their targets. Only the non-looping tween's callback has run so far (+10). The
        // Yoyo tween with two loops returns Title to scale 1 after another 30 frames, and only
        // then adds its 1.
        AnimationManager.Instance.ColorFading(GameObject.Find("ControllersMenu"), new Color(1, 0, 0), 0.5f);
        AnimationManager.Instance.AlphaFading(GameObject.Find("CreditsMenu"), 0.25f, 0.5f);
        AnimationManager.Instance.ScaleTo(GameObject.Find("Title"), 2, 0.5f, Ease.OutQuad, () => calls++, true, 2, LoopType.Yoyo);
        AnimationManager.Instance.ScaleTo(GameObject.Find("Toggle"), 3, 0.5f, Ease.InElastic, () => calls += 10, false, 0, LoopType.Yoyo);
        Play.Do("frames 30");
        Assert.Equal(0, Play.Get<Image>("ControllersMenu").color.g, 0.001);
        Assert.Equal(0.25f, Play.Get<Image>("CreditsMenu").color.a, 0.001);
        Assert.Equal(2, GameObject.Find("Title").transform.localScale.x, 0.001);
        Assert.Equal(3, GameObject.Find("Toggle").transform.localScale.x, 0.001);
        Assert.Equal(10, calls);
        Play.Do("frames 30");
        Assert.Equal(1, GameObject.Find("Title").transform.localScale.x, 0.001);
        Assert.Equal(11, calls);
    }

    [Fact]
    public void TheSingletonFindsAnExistingInstanceBeforeMakingOne()
    {
        Play.Open(0);
        // Instance returns the AnimationManager already in the scene. Once that is destroyed, the
        // next Instance is a new one whose parent is named SingletonContainer.
        AnimationManager existing = new GameObject("Animations", typeof(AnimationManager)).GetComponent<AnimationManager>();
        Assert.Same(existing, AnimationManager.Instance);
        Object.Destroy(existing.gameObject);
        Play.Do("frames 1");
        Assert.NotSame(existing, AnimationManager.Instance);
        Assert.Equal("SingletonContainer", AnimationManager.Instance.transform.parent.name);
    }

    [Fact]
    public void BetweenIsOpenAndBetweenInclusiveClosesOnlyTheEndsAsked()
    {
        // Between excludes both ends. BetweenInclusive's two flags include the low end and the
        // high end respectively.
        Assert.False(Util.Between(1, 1, 2));
        Assert.False(Util.Between(2, 1, 2));
        Assert.True(Util.Between(1.5f, 1, 2));
        Assert.True(Util.BetweenInclusive(1, 1, 2, true, false));
        Assert.False(Util.BetweenInclusive(2, 1, 2, true, false));
        Assert.True(Util.BetweenInclusive(2, 1, 2, false, true));
        Assert.False(Util.BetweenInclusive(1, 1, 2, false, true));
    }
}

public class TweenSampleTests
{
    [Fact]
    public void BasicsMovesBothCubesByMinusTwoTwoAndBackForEver()
    {
        // After 61 frames CubeA is at −4, 2 and CubeB at 0, 2. After 60 more they are at −2, 0 and
        // 2, 0, and CubeA is back at −4, 2 300 frames after that.
        Play.Open(2, "frames 61");
        Play.Near(new Vector3(-4, 2), Play.Pos("CubeA"));
        Play.Near(new Vector3(0, 2), Play.Pos("CubeB"));
        Play.Do("frames 60");
        Play.Near(new Vector3(-2, 0), Play.Pos("CubeA"));
        Play.Near(new Vector3(2, 0), Play.Pos("CubeB"));
        Play.Do("frames 300");
        Play.Near(new Vector3(-4, 2), Play.Pos("CubeA"));
    }

    [Fact]
    public void SequencesRisesTurningSquashesSlidesRightThroughoutAndYoyosFourTimes()
    {
        // By frame 61 Target has risen to y 2, turned to 135° and moved to x 3. The next 60 frames
        // squash it to y scale 0.2 at x 4. After 120 more it is at 0, −3 with scale 1, and it is
        // found there again 240 and 300 frames later.
        Play.Open(2, "frames 61");
        Transform target = GameObject.Find("Target").transform;
        Assert.Equal(2, target.position.y, 0.001);
        Assert.Equal(135, target.eulerAngles.y, 0.01);
        Assert.Equal(1, target.localScale.y, 0.001);
        Assert.Equal(3, target.position.x, 0.01);
        Play.Do("frames 60");
        Assert.Equal(0.2f, target.localScale.y, 0.001);
        Assert.Equal(4, target.position.x, 0.001);
        Play.Do("frames 120");
        Play.Near(new Vector3(0, -3), target.position);
        Assert.Equal(1, target.localScale.y, 0.001);
        Play.Do("frames 240");
        Play.Near(new Vector3(0, -3), target.position);
        Play.Do("frames 60");
        Play.Near(new Vector3(0, -3), target.position);
    }
}
