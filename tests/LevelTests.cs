using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TheAxisWalksThePlayerAndFlipsItsSpritesToTheWalkingSide()
    {
        // Thirty frames of walking reach x = 3, which is 0.1 units a frame, or 6 a second at 60
        // frames a second.
        Play.Open(1, "frames 1; axis Horizontal 1; frames 30");
        Assert.Equal(3, Play.Pos("Player").x, 0.01);
        Assert.True(Play.Param("IsMoving"));
        Assert.False(Play.Get<SpriteRenderer>("Player").flipX);
        // Ten frames back at the same speed take one unit off, which leaves x = 2.
        Play.Do("axis Horizontal -1; frames 10; axis Horizontal 0; frames 1");
        Assert.Equal(2, Play.Pos("Player").x, 0.01);
        Assert.False(Play.Param("IsMoving"));
        Assert.True(Play.Get<SpriteRenderer>("Player").flipX);
    }

    [Fact]
    public void JumpGivesTheStatesForceOnceUntilThePlayerLandsOnAPlatform()
    {
        Play.Open(1, "frames 1; hold Jump; frames 1");
        Rigidbody2D body = Play.Get<Rigidbody2D>("Player");
        Assert.Equal(8, body.velocity.y, 0.001);
        Assert.True(Play.Param("IsJumping"));
        // A second press while still in the air leaves the velocity at 8, so no force was added.
        Play.Do("release Jump; frames 1; hold Jump; frames 1; release Jump");
        Assert.Equal(8, body.velocity.y, 0.001);
        // Walking into the tile, a platform, lands the player.
        Play.Do("axis Horizontal 1; frames 122; axis Horizontal 0");
        Assert.False(Play.Param("IsJumping"));
        Play.Do("hold Jump; frames 1");
        Assert.Equal(16, body.velocity.y, 0.001);
    }

    [Fact]
    public void HoldingGrabCarriesTheCrateAndKeepsThePlayerFacingIt()
    {
        Play.Open(1, "frames 1; hold Grab; axis Horizontal 1; frames 170");
        float gap = Play.Pos("Crate").x - Play.Pos("Player").x;
        Assert.True(Play.Pos("Crate").x > 16.5f);
        Assert.InRange(gap, 0.5f, 1f);
        Assert.True(Play.Param("IsPushing"));
        Play.Do("axis Horizontal -1; frames 30");
        Assert.Equal(gap, Play.Pos("Crate").x - Play.Pos("Player").x, 0.001);
        Assert.True(Play.Param("IsPulling"));
        Assert.False(Play.Param("IsPushing"));
        Assert.False(Play.Get<SpriteRenderer>("Player").flipX);
    }

    [Fact]
    public void TheWaveButtonsPickTheStateThatSetsColourAndJumpForce()
    {
        // The state is picked after the button has raised the wave for 105 frames.
        Play.Open(1, "frames 1; hold WaveUp; frames 105; release WaveUp");
        Assert.Equal(PlayerState.NIGHTMARE, Play.Player.State);
        Play.Do("frames 30; hold Jump; frames 1");
        Assert.Equal(0.1f, Play.Get<SpriteRenderer>("Player").color.g, 0.001);
        // Half of the 8 that the opening state gives.
        Assert.Equal(4, Play.Get<Rigidbody2D>("Player").velocity.y, 0.001);
        float wave = Play.Player.WavesValue;
        // With no decay, only the held button moves the wave: 60 frames, a second, take off 3.
        Play.SetField(Play.Player, "waveDecaySpeed", 0f);
        // Held for a second, the button moves the wave by its speed.
        Play.Do("hold WaveDown; frames 60; release WaveDown");
        Assert.Equal(wave - 3, Play.Player.WavesValue, 0.1);
        Assert.Equal(PlayerState.LUCID_TO_NIGHTMARE, Play.Player.State);
    }

    [Fact]
    public void TheTileShowsTheStatesLayerAndSetsItsColliderByThatLayersFlag()
    {
        Play.Open(1, "frames 1");
        Play.Player.WavesValue = 4.5f;
        // The 31 frames give the tile's fade time to end before the alpha is read.
        Play.Do("frames 31");
        Assert.False(Play.Get<Collider2D>("Tile").enabled);
        Assert.Equal(0, Play.Alpha("Normal"), 0.001);
        Play.Player.WavesValue = -4.5f;
        Play.Do("frames 31");
        Assert.True(Play.Get<Collider2D>("Tile").enabled);
        Assert.Equal(1, Play.Alpha("Low"), 0.001);
    }

    [Fact]
    public void TheBackgroundLayersFadeWithTheState()
    {
        Play.Open(1, "frames 1");
        BackgroundController background = Play.Get<BackgroundController>("BackgroundController");
        Play.Player.WavesValue = -4.5f;
        Play.Do("frames 121");
        Assert.Equal(1, background.calm.transform.FindChild("Far").GetComponent<SpriteRenderer>().color.a, 0.001);
        Assert.Equal(0, background.lucid.transform.FindChild("Near").GetComponent<SpriteRenderer>().color.a, 0.001);
        Play.Player.WavesValue = 4.5f;
        Play.Do("frames 121");
        Assert.Equal(1, background.nightmare.transform.FindChild("Far").GetComponent<SpriteRenderer>().color.a, 0.001);
    }

    [Fact]
    public void TheMixerMovesToTheStatesSnapshotsOverSevenSeconds()
    {
        Play.Open(1, "frames 1");
        AudioMixer mixer = Resources.Load<AudioMixer>("BGMixer");
        // A single snapshot at start; after a change the mixer gets both, each at weight 1, over 7
        // seconds.
        Assert.Equal("Lucid", Assert.Single(mixer.lastSnapshots).name);
        Play.Player.WavesValue = 2;
        Play.Do("frames 1");
        Assert.Equal(new[] { "Lucid", "Nightmare" }, System.Array.ConvertAll(mixer.lastSnapshots, s => s.name));
        Assert.Equal(new[] { 1f, 1f }, mixer.lastWeights);
        Assert.Equal(7, mixer.lastTime);
    }

    [Fact]
    public void TheParticlesNoiseFrequencyFollowsTheWave()
    {
        Play.Open(1, "frames 1");
        Play.Player.WavesValue = 3;
        Play.Do("frames 1");
        // The frequency is (wave + 5) / 10; wave 3 gives 0.8. The wave is read again because it
        // may have decayed during the frame.
        Assert.Equal((Play.Player.WavesValue + 5) / 10, Play.Get<ParticleSystem>("BrainWaves").noise.frequency, 0.0001);
        Assert.True(Play.Get<ParticleSystem>("BrainWaves").noise.frequency > 0.79f);
    }

    [Fact]
    public void TouchingACheckpointMakesItTheRespawnPointAndItsMarkerIsHidden()
    {
        // Twelve frames at 0.1 a frame walk 1.2 units, which is enough to touch the checkpoint.
        Play.Open(1, "frames 1; axis Horizontal 1; frames 12");
        Assert.Equal(GameObject.Find("Checkpoint").transform, Play.Player.LastCheckpoint);
        Assert.False(Play.Get<SpriteRenderer>("Checkpoint").enabled);
    }

    [Fact]
    public void TouchingTheTutorialExitEndsTheTutorialAndItsMarkerIsHidden()
    {
        Play.Open(1, "frames 1");
        Assert.True(Play.Player.IsPlayingTutorial);
        Play.Do("axis Horizontal -1; frames 25");
        Assert.False(Play.Player.IsPlayingTutorial);
        Assert.False(Play.Get<SpriteRenderer>("TutorialExit").enabled);
    }

    [Fact]
    public void CollectiblesArePickedUpAndTheHeartFillsToCountOverFour()
    {
        // Two of the four are picked up, so the fill is 2 / 4 = 0.5.
        Play.Open(1, "frames 1; axis Horizontal 1; frames 48; axis Horizontal 0; frames 660");
        Assert.Null(GameObject.Find("Collectible1"));
        Assert.Null(GameObject.Find("Collectible2"));
        Assert.NotNull(GameObject.Find("Collectible3"));
        Assert.Equal(0.5f, GameObject.Find("Heart").transform.FindChild("Filled").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void TheTriggerShowsItsHiddenTargetsAtTheFirstTouchThenTurnsOff()
    {
        Play.Open(1, "frames 1");
        Assert.Null(GameObject.Find("Secret"));
        Play.Do("axis Horizontal 1; frames 85");
        Assert.NotNull(GameObject.Find("Secret"));
        Assert.False(Play.Get<Collider2D>("Trigger").enabled);
    }

    [Fact]
    public void TheCameraKeepsThePlayerAtItsOffsetAndItsOwnDepth()
    {
        Play.Open(1, "frames 1; axis Horizontal 1; frames 30");
        Vector3 camera = Play.Pos("Main Camera");
        Assert.Equal(Play.Pos("Player").x, camera.x, 0.001);
        Assert.Equal(Play.Pos("Player").y + 1, camera.y, 0.001);
        Assert.Equal(-10, camera.z);
    }

    [Fact]
    public void TheCutscenePicturesFadeInInTurnThenItHidesItself()
    {
        // The first picture is full after two frames and the second after 101 more; 345 more
        // frames end the cutscene.
        Play.Open(1, "frames 2");
        Assert.Equal(1, Play.Get<Image>("First").color.a);
        Assert.Equal(0, Play.Get<Image>("Second").color.a);
        Play.Do("frames 101");
        Assert.Equal(1, Play.Get<Image>("Second").color.a, 0.001);
        Assert.Equal(0, Play.Get<Image>("Third").color.a);
        Play.Do("frames 345");
        Assert.Null(GameObject.Find("Cutscene"));
    }

    [Fact]
    public void TheExtraIdleFiresOnceEveryLoopCountsBeforeExtraPlusOneExits()
    {
        // The scene counts 2 loops before the extra idle; the state loops every second.
        Play.Open(1, "frames 179");
        Assert.False(Play.Param("PlayExtraIdle"));
        Play.Do("frames 1");
        Assert.True(Play.Param("PlayExtraIdle"));
        Play.Do("frames 60");
        Assert.False(Play.Param("PlayExtraIdle"));
        // It stays off for 179 frames after that and fires again at frame 360, every three loops.
        Play.Do("frames 119");
        Assert.False(Play.Param("PlayExtraIdle"));
        Play.Do("frames 1");
        Assert.True(Play.Param("PlayExtraIdle"));
    }
}
