// The host's part: the game's three scenes built in code, as Unity would load them, with the real
// scripts of src/ on real objects and their serialized fields set by reflection.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as plain objects. Make creates and parents them, Collider, Sprite and Layer
/// add repeated shapes, and Set fills script fields by reflection. The object names given here are
/// the names that Program's hover, leave and click commands pass to GameObject.Find.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene 0: the canvas with the backgrounds, the title, the menu buttons, the pages and a toggle.
    /// </summary>
    public static void MainMenu()
    {
        GameObject canvas = Make("MainCanvas", null, 0, 0, typeof(RectTransform), typeof(MainMenuController));
        ((RectTransform)canvas.transform).rect = new Rect { width = 1920, height = 1080 };
        foreach (string name in new[] { "Lucid", "Nightmare", "DeepSleep" })
        {
            Make(name, canvas, 0, 0, typeof(RectTransform), typeof(Image));
        }
        ((RectTransform)Make("Title", canvas, 0, 400, typeof(RectTransform)).transform).rect = new Rect { width = 400, height = 200 };
        // Each button is placed 100 below the one before it: Play at y 100, Options 0, Credits
        // -100, Controllers -200, Quit -300 and Back -400.
        float y = 100;
        foreach (string name in new[] { "Play", "Options", "Credits", "Controllers", "Quit", "Back" })
        {
            GameObject button = Make(name, canvas, 0, y, typeof(RectTransform), typeof(ButtonController));
            y -= 100;
            button.tag = "MenuButtons";
            // Every button gets its own Glow child, so six objects named Glow exist, each
            // reachable by its path.
            Make("Glow", button, 0, 0, typeof(RectTransform));
        }
        Make("ControllersMenu", canvas, 0, 0, typeof(RectTransform), typeof(Image));
        Make("OptionsMenu", canvas, 0, 0, typeof(RectTransform));
        Make("CreditsMenu", canvas, 0, 0, typeof(RectTransform), typeof(Image));
        // The inner Make runs first, so Toggle is created at (800, -450) and Icon becomes its
        // child at the same place.
        Make("Icon", Make("Toggle", canvas, 800, -450, typeof(RectTransform), typeof(ToggleButtonController)), 0, 0, typeof(RectTransform));
    }

    /// <summary>
    /// Scene 1: the level, laid out along x as the README tells.
    /// </summary>
    public static void Level()
    {
        GameObject ground = Make("Ground", null, 8.5f, -0.5f, typeof(BoxCollider2D));
        ground.tag = "Platform";
        ground.transform.localScale = new Vector3(30, 1, 1);

        GameObject player = Make("Player", null, 0, 0.4f, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(PlayerController));
        player.tag = "Player";
        PlayExtraIdleAnimBehaviour extraIdle = new PlayExtraIdleAnimBehaviour();
        Set(extraIdle, "loopCountsBeforeExtra", 2);
        player.GetComponent<Animator>().behaviours.Add(extraIdle);
        // Values are boxed and written as they are, so each must have the field's exact type. For
        // that reason floats carry an f: a double into a float field throws ArgumentException, and
        // a misspelt name makes GetField return null.
        Set(player.GetComponent<PlayerController>(),
            "movementAxis", "Horizontal", "movementSpeed", 6f,
            "jumpButton", "Jump", "jumpForceInDeepDream", 12f, "jumpForceInLucid", 8f, "jumpForceInNightmare", 4f, "jumpPlatformTag", "Platform",
            "grabButton", "Grab", "movableObjectTag", "Movable",
            "waveIncreaseSpeed", 3f, "waveDecaySpeed", 0.1f, "increaseWavesButton", "WaveUp", "decreaseWavesButton", "WaveDown",
            "lowerLimit", -3f, "lowerLossLimit", -5f, "upperLimit", 3f, "upperLossLimit", 5f,
            "playerColorRenderer", player.GetComponent<SpriteRenderer>(), "colorTransitionDuration", 0.5f,
            "playerColorDeepSleep", new Color(0.3f, 0.4f, 1f), "playerColorDeepSleepToLucid", new Color(0.6f, 0.7f, 1f),
            "playerColorLucid", Color.white, "playerColorLucidToNightmare", new Color(1f, 0.6f, 0.5f), "playerColorNightmare", new Color(0.8f, 0.1f, 0.1f),
            "checkpointTag", "Checkpoint", "deathVolumeTag", "DeathVolume", "exitTutorialTag", "ExitTutorial", "collectibleTag", "Collectible");

        GameObject background = Make("BackgroundController", null, 0, 0, typeof(BackgroundController));
        BackgroundController layers = background.GetComponent<BackgroundController>();
        // Calm and nightmare start fully transparent and lucid fully opaque. Each layer holds Far
        // and Near sprites at that alpha.
        layers.calm = Layer("Calm", background, 0);
        layers.lucid = Layer("LucidLayer", background, 1);
        layers.nightmare = Layer("NightmareLayer", background, 0);

        Make("Filled", Make("Heart", null, -8, 4, typeof(RectTransform), typeof(HeartController)), 0, 0, typeof(RectTransform), typeof(Image));
        Make("Deeeeeead", Make("GameOver", null, 0, 0, typeof(RectTransform)), 0, 0, typeof(RectTransform), typeof(Image));
        GameObject camera = Make("Main Camera", null, 0, 1.4f, typeof(Camera), typeof(FollowObjectBehaviour));
        // Make puts z at 0, so the camera is moved back to -10 after it is created.
        camera.transform.localPosition.z = -10;
        Set(camera.GetComponent<FollowObjectBehaviour>(), "target", player, "offset", new Vector2(0, 1));
        Make("BrainWaves", null, -8, 3, typeof(ParticleSystem), typeof(SineWaveParticleController));

        Collider("TutorialExit", -3, typeof(SpriteRenderer), typeof(TutorialController));
        Collider("Checkpoint", 2, typeof(SpriteRenderer), typeof(CheckpointController));
        // Collectible1 to Collectible4 sit at x 4, 5, 6 and 7, each at half size.
        for (int i = 1; i <= 4; i++)
        {
            Collider("Collectible" + i, 3 + i, typeof(SpriteRenderer), typeof(CollectibleController)).transform.localScale = new Vector3(0.5f, 0.5f, 1);
        }
        // Secret is made inside this call and passed as a GameObject array, which is the type the
        // targets field must have.
        Set(Collider("Trigger", 9, typeof(TriggerController)).GetComponent<TriggerController>(), "targets", new[] { Make("Secret", null, 9, 3, typeof(SpriteRenderer)) });

        GameObject tile = Make("Tile", null, 13, 0.4f, typeof(BoxCollider2D), typeof(TileController));
        tile.tag = "Platform";
        // The names are written exactly as the TileController fields are spelt. Only the normal
        // renderer starts visible (alpha 1), while the visibility flags mark the normal and low
        // modes.
        Set(tile.GetComponent<TileController>(), "highModeVisibile", false, "normalModeVisible", true, "lowModeVisible", true,
            "highModeRenderer", Sprite("High", tile, 0), "normalModeRenderer", Sprite("Normal", tile, 1), "lowModeRenderer", Sprite("Low", tile, 0),
            "fadeSpeedInSeconds", 0.5f);

        GameObject crate = Make("Crate", null, 16, 0.4f, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CrateController));
        crate.tag = "Movable";
        // The crate shows only its box sprite at first, with the balloon and obsidian sprites at
        // alpha 0.
        Set(crate.GetComponent<CrateController>(), "waveIncreaseOnHit", 1f, "floatingSpeedAsBalloon", 2f,
            "balloonRenderer", Sprite("Balloon", crate, 0), "crateRenderer", Sprite("Box", crate, 1), "obsidianRenderer", Sprite("Obsidian", crate, 0),
            "fadeDuration", 0.5f);

        Collider("DeathVolume", 20, typeof(DeathVolumeController));

        GameObject cutscene = Make("Cutscene", null, 0, 0, typeof(RectTransform), typeof(CutsceneController));
        foreach (string name in new[] { "First", "Second", "Third", "Final" })
        {
            Make(name, cutscene, 0, 0, typeof(RectTransform), typeof(Image));
        }
    }

    /// <summary>
    /// Scene 2: the tween samples, Basics with two cubes and Sequences with a target.
    /// </summary>
    public static void TweenSamples()
    {
        Basics basics = Make("Basics", null, 0, 0, typeof(Basics)).GetComponent<Basics>();
        basics.cubeA = Make("CubeA", null, -2, 0).transform;
        basics.cubeB = Make("CubeB", null, 2, 0).transform;
        // The cubes and the target get no component types, so they are bare objects with only a
        // transform.
        Make("Sequences", null, 0, 0, typeof(Sequences)).GetComponent<Sequences>().target = Make("Target", null, 0, -3).transform;
    }

    /// <summary>
    /// A null parent leaves the object at the root. The position is local, so children are placed
    /// relative to their parent, and z is always 0.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, float x, float y, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.parent = parent != null ? parent.transform : null;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// A trigger box on the floor of the level.
    /// </summary>
    private static GameObject Collider(string name, float x, params Type[] types)
    {
        // Every trigger box sits at y 0.4, like the player. The trigger collider is added after
        // the given types, so a script among them can fetch it.
        GameObject go = Make(name, null, x, 0.4f, types);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    private static SpriteRenderer Sprite(string name, GameObject parent, float alpha)
    {
        SpriteRenderer sprite = Make(name, parent, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // Alpha 0 starts the sprite invisible and 1 fully visible. The colour channels keep the
        // renderer's default white.
        sprite.color.a = alpha;
        return sprite;
    }

    private static GameObject Layer(string name, GameObject parent, float alpha)
    {
        GameObject layer = Make(name, parent, 0, 0);
        Sprite("Far", layer, alpha);
        Sprite("Near", layer, alpha);
        return layer;
    }

    /// <summary>
    /// Sets serialized fields by name, as Unity's scene loading does.
    /// </summary>
    private static void Set(object target, params object[] namesAndValues)
    {
        // Arguments are read as name and value pairs. An odd count makes namesAndValues[i + 1]
        // throw IndexOutOfRangeException on the last name.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // GetField looks on the runtime type for public and private instance fields. A private
            // field declared only in a base class is not found, so the lookup returns null and
            // SetValue throws.
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
        }
    }
}
