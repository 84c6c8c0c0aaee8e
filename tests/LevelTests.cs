/*
 * Tests the level flow end to end: collecting nuts to win, losing, missed nuts, the nut dropper,
 * squirrel reactions, the progress bar, the intro, start-up across loads and the camera zoom.
 * Level builds a scene and steps one frame so every component has started. Reference then looks
 * objects up by name in Settings.Instance. Collect feeds nuts tagged NutsX to the Collecter. The
 * win and loss outcomes are read from LevelCompleted's static fields, LevelManager's saved stars
 * and the LevelComplete panel cloned from the prefab, and Host.Play spacing fixes when each stage
 * must have happened.
 */
using System.Linq;
using QualatraLevelCompleted;
using QualatraLevelManager;
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
    /// <summary>
    /// Creates a named child with the given active state under parent. The tests later find these
    /// children by name with transform.Find.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>A level as a scene holds it: camera, Settings and its references, the
    /// LevelComplete panel prefab, LevelSettings, the squirrel and a collector.</summary>
    static LevelSettings Level(int requiredNuts)
    {
        MainCamera();
        GameObject panel = Host.Prefab("LevelComplete");
        LevelCompleted completed = panel.AddComponent<LevelCompleted>();
        completed.Win = Child(panel, "Win");
        completed.Loss = Child(panel, "Loss");
        completed.ScoreLabel = Child(panel, "Score").AddComponent<UILabel>();
        completed.Stars = Enumerable.Range(1, 3).Select(i => Child(panel, "Star" + i)).ToList();
        Settings settings = Add<Settings>("Settings");
        foreach (string name in new[] { "HUDCamera", "FallingNuts", "GoldNut1", "GoldNut2", "GoldNut3" })
        {
            // Only HUDCamera starts active. FallingNuts and the gold nut markers start hidden so
            // the win test can see them switch on.
            settings.ReferenceObjects.Add(new ReferenceObjects { ReferenceName = name, obj = Child(settings.gameObject, name, name == "HUDCamera") });
        }
        settings.ReferenceObjects.Add(new ReferenceObjects { ReferenceName = "LevelComplete", obj = panel });
        LevelSettings level = Add<LevelSettings>("LevelSettings");
        level.RequiredNuts = requiredNuts;
        // SqCamera starts inactive, and the win sequence is expected to switch it on.
        level.SqCamera = Child(level.gameObject, "SqCamera", false);
        MakeSquirrel();
        // bg_home_front only needs to exist under that name, because the win sequence is expected
        // to destroy it.
        new GameObject("bg_home_front");
        Add<Collecter>("Collecter");
        // One frame lets the Settings, LevelSettings and Collecter components start before the
        // test acts.
        Frames(1);
        return level;
    }

    static GameObject Reference(string name) { return Settings.Instance.ReferenceObjects.Find(m => m.ReferenceName == name).obj; }

    static void Collect(int count)
    {
        // Each nut is tagged NutsX and handed to the single Collecter in the scene as a collision.
        for (int i = 0; i < count; i++) Contact(Object.FindObjectOfType<Collecter>(), "OnCollisionEnter2D", Add<Nuts>("nut", 0, 0, "NutsX"));
    }

    [Fact]
    public void CollectingTheRequiredNutsWinsWithGoldenStarsAndScore()
    {
        LevelSettings level = Level(2);
        // Scene name 36 is the one that later moves on to gamefinishscene.
        Application.loadedLevelName = "36";
        Nuts nut = Add<Nuts>("nut", 1, 5, "Nuts");
        // A Nuts object touching a GoldenNuts trigger lights GoldNut1. Both the nut and the gold
        // object are gone after the next frame.
        Contact(nut, "OnTriggerEnter2D", Add<Transform>("gold", 0, 0, "GoldenNuts"));
        Collect(2);
        Frames(1);
        Assert.True(nut == null && GameObject.Find("gold") == null && Reference("GoldNut1").activeSelf && level.intNutsCollected == 2);
        // Collected NutsX nuts are destroyed too.
        Assert.Empty(GameObject.FindGameObjectsWithTag("NutsX"));
        Host.Play(1);
        // One second after the second nut, the game is over exactly once, the squirrel has played
        // Win and SqCamera is on.
        Assert.True(gameOvers == 1 && Squirrel.instance.isGameOver && level.SqCamera.activeSelf);
        Assert.Equal("Win", Squirrel.instance.animation.played.Last());
        Host.Play(2);
        // By three seconds the falling nuts are showing, the squirrel and HUD camera are hidden
        // and bg_home_front is destroyed.
        Assert.True(Reference("FallingNuts").activeSelf && !Squirrel.instance.gameObject.activeSelf && !Reference("HUDCamera").activeSelf);
        Assert.Null(GameObject.Find("bg_home_front"));
        Host.Play(4);
        GameObject panel = GameObject.Find("LevelComplete(Clone)");
        // By seven seconds the panel is up, the result is one star and LevelManager holds that
        // star under (1, 1).
        Assert.True(LevelCompleted.success && LevelCompleted.stars == 1 && LevelManager.GetStars(1, 1) == 1);
        Assert.InRange(LevelCompleted.score, 3000 + 400 + 58 * 50, 3000 + 400 + 59 * 50);
        // The score label shows the same value as LevelCompleted.score, and only Win and Star1 are
        // visible.
        Assert.Equal(LevelCompleted.score.ToString(), panel.GetComponentInChildren<UILabel>().text);
        Assert.Equal(new[] { true, false, true, false, false }, new[] { "Win", "Loss", "Star1", "Star2", "Star3" }.Select(n => panel.transform.Find(n).gameObject.activeSelf));
        Host.Play(6);
        // Six seconds later, scene 36 moves on to gamefinishscene.
        Assert.Equal("gamefinishscene", Application.loadedLevelName);
    }

    [Fact]
    public void AWinKeepsHigherSavedStarsAndLoadsNothingOutsideScene36()
    {
        // A result of 2 stars is saved beforehand for CurrentGroup 2, and the 0-star win must not
        // lower it.
        PlayerPrefs.SetInt("CurrentGroup", 2);
        LevelManager.SetStars(2, 1, 2);
        Level(1);
        Collect(1);
        Host.Play(7.1f);
        Assert.True(LevelCompleted.success && LevelCompleted.stars == 0 && LevelManager.GetStars(2, 1) == 2);
        Assert.InRange(LevelCompleted.score, 200 + 58 * 50, 200 + 59 * 50);
        Host.Play(6);
        // No scene is loaded here, so loadedLevelName is unchanged.
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void LevelLossShowsTheLostPanelAndEndsTheGame()
    {
        Level(2);
        Nuts nut = Add<Nuts>("nut", 1, 5, "Nuts");
        // LevelLoss plays Lost at once. Removing the remaining nut, the game over and the Loss
        // panel all follow in the next frame.
        LevelSettings.instance.LevelLoss();
        Assert.Equal("Lost", Squirrel.instance.animation.played.Last());
        Frames(1);
        Assert.True(nut == null && gameOvers == 1 && !LevelCompleted.success);
        GameObject panel = GameObject.Find("LevelComplete(Clone)");
        Assert.True(panel.transform.Find("Loss").gameObject.activeSelf && !panel.transform.Find("Win").gameObject.activeSelf);
    }

    [Fact]
    public void DestroyerAndMissedNutsDestroyAndCountMissedNuts()
    {
        Destroyer destroyer = Add<Destroyer>("Destroyer", 2, 0);
        destroyer.effectPrefab = Host.Prefab("splash");
        Nuts first = Add<Nuts>("a", 0, 0, "Nuts"), second = Add<Nuts>("b", 0, 0, "Nuts"), third = Add<Nuts>("c", 0, 0, "Nuts");
        // Both the collision and the trigger handlers destroy a nut and leave a splash at the
        // destroyer's position (2, 0), hence two splashes. MissedNuts destroys the third nut.
        Contact(destroyer, "OnCollisionEnter2D", first);
        Contact(destroyer, "OnTriggerEnter2D", second);
        Contact(Add<MissedNuts>("Missed"), "OnCollisionEnter2D", third);
        Contact(destroyer, "OnTriggerEnter2D", Add<Transform>("other"));
        Frames(1);
        // The untagged object survives, and the three destroyed nuts raise the missed count to 3.
        Assert.True(first == null && second == null && third == null && GameObject.Find("other") && missed == 3);
        Assert.Equal(2, GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "splash(Clone)" && t.position == new Vector3(2, 0, 0)));
    }

    [Fact]
    public void MoveAnimalTargetCountsTheNutMissedAndDrawsItThere()
    {
        Nuts nut = Add<Nuts>("nut", 0, 0, "Nuts");
        // The nut is counted as missed at once and moved toward the target at (2, 1). It is
        // partway there after 0.1 seconds and within 0.01 of it after 2.1.
        Contact(Add<MoveAnimalTarget>("Target", 2, 1), "OnTriggerEnter2D", nut);
        Host.Play(0.1f);
        Assert.True(missed == 1 && nut.transform.position.x > 0.1f && nut.transform.position.x < 1.9f);
        Host.Play(2);
        Assert.True(Vector3.Distance(nut.transform.position, new Vector3(2, 1, 0)) < 0.01f);
    }

    [Fact]
    public void NutsCloserWatchingFallPointAndDrillerContacts()
    {
        Squirrel squirrel = MakeSquirrel();
        Nuts nut = Add<Nuts>("nut", 0, 0, "Nuts");
        Frames(1);
        // A NutsCloser trigger makes the squirrel play Watch, a SetFallPostion trigger places the
        // nut at that trigger's position, and touching a Driller sets its startDrill.
        Contact(nut, "OnTriggerEnter2D", Add<Transform>("closer", 0, 0, "NutsCloser"));
        Assert.Equal("Watch", squirrel.animation.played.Last());
        Contact(nut, "OnTriggerEnter2D", Add<Transform>("fall", 4, 2, "SetFallPostion"));
        Assert.Equal(new Vector3(4, 2, 0), nut.transform.position);
        Driller driller = Add<Driller>("driller", 0, 0, "Driller");
        Contact(nut, "OnCollisionEnter2D", driller);
        Assert.True(driller.startDrill);
    }

    [Fact]
    public void NutDropperReleasesCaughtNutsInOrderAndDropsThemOnGameOver()
    {
        NutDropper dropper = Add<NutDropper>("Dropper");
        dropper.DropTIme = 0.5f;
        Nuts first = Add<Nuts>("a", 1, 1, "Nuts"), second = Add<Nuts>("b", 2, 1, "Nuts");
        Frames(1);
        // Caught nuts are hidden and retagged NutsX, then released in the order they were caught,
        // one per DropTIme.
        Contact(dropper, "OnTriggerEnter2D", first);
        Contact(dropper, "OnTriggerEnter2D", second);
        Assert.True(!first.gameObject.activeSelf && !second.gameObject.activeSelf && first.tag == "NutsX");
        Host.Play(0.55f);
        Assert.True(first.gameObject.activeSelf && !second.gameObject.activeSelf);
        // first reappears at y 0.85 after 0.55 seconds, while second waits for the next 0.5.
        Assert.Equal(0.85f, first.transform.position.y, 3);
        Host.Play(0.55f);
        Assert.True(second.gameObject.activeSelf);
        Nuts third = Add<Nuts>("c", 0, 0, "Nuts");
        Contact(dropper, "OnTriggerEnter2D", third);
        // A nut still held at game over is destroyed, and the Nuts list is emptied.
        EventDelegateManager.GameOver();
        Frames(1);
        Assert.True(third == null && dropper.Nuts.Count == 0);
    }

    [Fact]
    public void SquirrelReactsIdlesYellsAndChatters()
    {
        AudioSource music = Add<AudioSource>("Music");
        music.gameObject.AddComponent<MyAudioManager>();
        Squirrel squirrel = MakeSquirrel();
        squirrel.intervel = 0.5f;
        Press(0, 0);
        Frames(1);
        Input.SetMouse(false, Vector3.zero);
        EventDelegateManager.NutCollected();
        Host.Play(0.9f);
        // The squirrel starts in Idle, plays Collect after the nut and is back in Idle within 1.1
        // seconds.
        Assert.Equal(new[] { "Idle", "Collect" }, squirrel.animation.played);
        Host.Play(0.2f);
        Assert.Equal("Idle", squirrel.animation.played.Last());
        Host.Play(8.8f);
        // Yell is not yet the last clip 9.9 seconds in but is by 10.1. Meanwhile chatter has
        // played two or three times through MyAudioManager.
        Assert.NotEqual("Yell", squirrel.animation.played.Last());
        Host.Play(0.2f);
        Assert.Equal("Yell", squirrel.animation.played.Last());
        Assert.InRange(music.played.Count(c => c.name == "chatter"), 2, 3);
    }

    [Fact]
    public void ProBarFillsWithCollectedNutsAndChangesColour()
    {
        LevelSettings level = Add<LevelSettings>("LevelSettings");
        level.RequiredNuts = 4;
        ProBar bar = Add<ProBar>("Bar");
        bar.gameObject.AddComponent<UI2DSprite>();
        bar.gameObject.AddComponent<UIProgressBar>();
        bar.ThreeQuarterColor = new Color(1, 1, 0);
        bar.proColor = Color.green;
        Frames(1);
        var seen = Enumerable.Range(0, 4).Select(i =>
        {
            EventDelegateManager.NutCollected();
            // With RequiredNuts 4, each NutCollected event adds 0.25. The sprite stays white below
            // 0.75, turns ThreeQuarterColor at 0.75 and turns proColor when full.
            return (bar.GetComponent<UIProgressBar>().value, bar.GetComponent<UI2DSprite>().color);
        }).ToArray();
        Assert.Equal(new[] { (0.25f, Color.white), (0.5f, Color.white), (0.75f, new Color(1, 1, 0)), (1f, Color.green) }, seen);
    }

    [Fact]
    public void SettingsTakesTheMainCameraAndFollowsTheScrollbar()
    {
        Camera camera = MainCamera();
        Settings settings = Add<Settings>("Settings");
        // Adding Settings sets the static Instance and takes the main camera as MianCamera.
        Assert.Same(settings, Settings.Instance);
        Assert.Same(camera.gameObject, settings.MianCamera);
        GameObject root = Add<Transform>("Level", 1, 0, "LevelRoot").gameObject;
        Frames(1);
        // Setting the scrollbar value moves the object tagged LevelRoot to that y while keeping
        // its x of 1.
        Add<scrollbar>("Scroll").value = 2.5f;
        Assert.Equal(new Vector3(1, 2.5f, 0), root.transform.position);
    }

    [Fact]
    public void IntroHoldsTheEnemiesUntilItFinishes()
    {
        MainCamera();
        Settings settings = Add<Settings>("Settings");
        MovingAnimal animal = Add<MovingAnimal>("Animal");
        Add<Nuts>("nut", 0, 3, "Nuts");
        GameObject intro = new GameObject("Intro");
        intro.AddComponent<StartIntro>();
        AnimationEvents events = Add<AnimationEvents>("Clip");
        events.transform.parent = intro.transform;
        Host.Play(1.5f);
        // While the intro holds a StartIntro, IsStartScrollUp stays set and the animal stays at
        // the origin, even after 1.5 seconds.
        Assert.True(settings.IsStartScrollUp && animal.transform.position == Vector3.zero);
        // INtroFinish on the intro's clip clears the flag, and the animal then starts moving up.
        events.INtroFinish();
        Frames(1);
        Assert.True(!settings.IsStartScrollUp && animal.transform.position.y > 0);
    }

    [Fact]
    public void FinishIntroShowsTheCameraAndNutsFallingShowsTheWonPanel()
    {
        Level(2);
        Settings.Instance.MianCamera.SetActive(false);
        GameObject intro = new GameObject("Intro");
        AnimationEvents events = Add<AnimationEvents>("Clip");
        events.transform.parent = intro.transform;
        // FinishIntro destroys the intro together with its clip object and reactivates the main
        // camera. NutsFalling then shows the won panel.
        events.FinishIntro();
        events.NutsFalling();
        Frames(1);
        Assert.True(intro == null && events == null && Settings.Instance.MianCamera.activeSelf && LevelCompleted.success);
        Assert.True(GameObject.Find("LevelComplete(Clone)").transform.Find("Win").gameObject.activeSelf);
    }

    [Fact]
    public void GameStartedKeepsItsFirstInstanceAcrossLoads()
    {
        GameStarted first = Add<GameStarted>("Started");
        Transform other = Add<Transform>("Other");
        Frames(1);
        // LoadLevel clears the scene except for the first GameStarted. The copy added after the
        // load destroys itself, so instance stays on the first.
        Application.LoadLevel("Level");
        GameStarted second = Add<GameStarted>("Started");
        Frames(2);
        Assert.True(first && second == null && other == null && GameStarted.instance == first && GameStarted.isGameStarted);
    }

    [Fact]
    public void CameraZoomsOutOnTheSquirrelAndBackIn()
    {
        Camera camera = MainCamera();
        MakeSquirrel().transform.position = new Vector3(1, 2, 0);
        OrthographicCameraZooming zoom = Add<OrthographicCameraZooming>("Zoom");
        zoom.cameraZoom = 1;
        zoom.camerOffset = new Vector3(0, 0.5f, 0);
        Frames(1);
        // StartZoomOut places the camera over the squirrel plus camerOffset at z −10. It then
        // eases orthographicSize toward cameraZoom 1, which it reaches within 0.5 seconds.
        zoom.StartZoomOut();
        Frames(2);
        Assert.Equal(new Vector3(1, 2.5f, -10), camera.transform.position);
        Assert.InRange(camera.orthographicSize, 1.01f, 2.99f);
        Host.Play(0.5f);
        Assert.Equal(1, camera.orthographicSize);
        zoom.StartZoomIn();
        Host.Play(0.6f);
        // Within 0.6 seconds, StartZoomIn brings the size back to 3 and the camera to (3, 3, −10),
        // and it ends the game.
        Assert.True(Squirrel.instance.isGameOver && camera.orthographicSize == 3 && camera.transform.position == new Vector3(3, 3, -10));
    }
}
