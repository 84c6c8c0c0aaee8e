/*
 * Tests the pause, level-loading, label, language, activator and audio components in a scene built
 * by the base class. Each test places components with Add, then either presses at world points or
 * sends OnClick, and advances whole frames. It then checks Time.timeScale, the loaded level, label
 * text, active flags, or the clips each AudioSource recorded. Between presses the mouse is
 * released with Input.SetMouse(false, Vector3.zero) and a frame is run. Objects that must outlast
 * a level load are marked with DontDestroyOnLoad.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// Names the component after its type, places it at (x, y) and adds a BoxCollider so a press at
    /// that point can hit it. DontDestroyOnLoad keeps it through the level loads that some tests
    /// trigger.
    /// </summary>
    static T Button<T>(float x, float y) where T : Component
    {
        T button = Add<T>(typeof(T).Name, x, y);
        button.gameObject.AddComponent<BoxCollider>();
        Object.DontDestroyOnLoad(button);
        return button;
    }

    [Fact]
    public void PauseTogglesTimeSpriteAndMenuByPressOrClick()
    {
        MainCamera();
        Pause pause = Button<Pause>(3, 3);
        pause.gameObject.AddComponent<SpriteRenderer>();
        pause.gameObject.AddComponent<UI2DSprite>();
        pause.PauseSprite = new Sprite();
        pause.Resume = new Sprite();
        pause.Menue = new GameObject("Menu");
        // The first press on the button must pause: time stops, the menu shows, and the
        // SpriteRenderer switches to the Resume sprite.
        Press(3, 3);
        Frames(1);
        Assert.True(Time.timeScale == 0 && pause.Menue.activeSelf && pause.GetComponent<SpriteRenderer>().sprite == pause.Resume);
        Input.SetMouse(false, Vector3.zero);
        Frames(1);
        // A press at (1, 1) misses the button, so time must stay stopped.
        Press(1, 1);
        Frames(1);
        Assert.Equal(0, Time.timeScale);
        Input.SetMouse(false, Vector3.zero);
        Frames(1);
        // A second press on the button undoes the pause: time runs at 1, the menu hides, and the
        // sprite goes back to PauseSprite.
        Press(3, 3);
        Frames(1);
        Assert.True(Time.timeScale == 1 && !pause.Menue.activeSelf && pause.GetComponent<SpriteRenderer>().sprite == pause.PauseSprite);
        // The OnClick path pauses too, but it sets the UI2DSprite's sprite2D rather than the
        // SpriteRenderer.
        pause.SendMessage("OnClick");
        Assert.True(Time.timeScale == 0 && pause.Menue.activeSelf && pause.GetComponent<UI2DSprite>().sprite2D == pause.Resume);
    }

    [Fact]
    public void MenusLoadTheirLevelsWithTimeRunning()
    {
        Object.DontDestroyOnLoad(MainCamera());
        Application.levels = new List<string> { "Entry_Page", "Level_Manager", "Demo", "Walls" };
        Application.loadedLevelName = "Level 7";
        Restart restart = Button<Restart>(1, 1);
        LoadLevelManager manager = Button<LoadLevelManager>(5, 1);
        Object.DontDestroyOnLoad(Add<InterfaceCSharp>("Buttons"));
        // Old is not marked DontDestroyOnLoad, so its becoming null shows that the restart really
        // reloaded the level.
        GameObject old = new GameObject("Old");
        Time.timeScale = 0;
        Press(1, 1);
        Frames(1);
        // Restart reloads the level by its current name, "Level 7", and restores time to 1 even
        // though it was 0.
        Assert.True(old == null && Application.loadedLevelName == "Level 7" && Time.timeScale == 1);
        Time.timeScale = 0;
        Input.SetMouse(false, Vector3.zero);
        Frames(1);
        Press(5, 1);
        Frames(1);
        // A press on the manager loads index 0, "Entry_Page", but OnClick below loads
        // "Level_Manager", so the two paths differ.
        Assert.True(Application.loadedLevelName == "Entry_Page" && Time.timeScale == 1);
        Time.timeScale = 0;
        manager.SendMessage("OnClick");
        Assert.True(Application.loadedLevelName == "Level_Manager" && Time.timeScale == 1);
        Time.timeScale = 0;
        // Restart now reloads "Level_Manager", because that is the current level name after the
        // previous load.
        restart.SendMessage("OnClick");
        Assert.True(Application.loadedLevelName == "Level_Manager" && Time.timeScale == 1);
        // Presses at x 0.5 and 2 near y 5.7 are read by the InterfaceCSharp object. They must load
        // indices 2 and 3, which in the list above are "Demo" and "Walls".
        int[] loaded = new[] { 0.5f, 2 }.Select(x =>
        {
            Input.SetMouse(false, Vector3.zero);
            Frames(1);
            Press(x, 5.7f);
            Frames(1);
            return Application.loadedLevel;
        }).ToArray();
        Assert.Equal(new[] { 2, 3 }, loaded);
    }

    [Fact]
    public void LoadSettingsShowsTheCurrentLevelOnEveryEnable()
    {
        GameObject panel = new GameObject("Panel");
        // The panel starts inactive, so LoadSettings is enabled only after the PlayerPrefs values
        // exist. With group 2 and level 5 the label reads "Level 2.5".
        panel.SetActive(false);
        panel.AddComponent<LoadSettings>().Lable = panel.AddComponent<UILabel>();
        PlayerPrefs.SetInt("CurrentGroup", 2);
        PlayerPrefs.SetInt("CurrentLevel", 5);
        panel.SetActive(true);
        Assert.Equal("Level 2.5", panel.GetComponent<UILabel>().text);
        // Changing the level to 6 and toggling the panel must refresh the label to "Level 2.6", so
        // the label is read on every enable, not once.
        PlayerPrefs.SetInt("CurrentLevel", 6);
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal("Level 2.6", panel.GetComponent<UILabel>().text);
    }

    [Fact]
    public void LanguageSelectionListsTheLanguagesAndSetsTheChosenOne()
    {
        Localization.knownLanguages = new[] { "English", "Deutsch" };
        Localization.language = "Deutsch";
        UIPopupList list = Add<LanguageSelection>("Languages").GetComponent<UIPopupList>();
        // The stale "old" entry must be gone after a frame: the items are replaced by
        // knownLanguages in order, and the value becomes the current language.
        list.items.Add("old");
        Frames(1);
        Assert.Equal(new[] { "English", "Deutsch" }, list.items);
        Assert.Equal("Deutsch", list.value);
        list.value = "English";
        Assert.Equal("English", Localization.language);
    }

    [Fact]
    public void ButtonsActivatorsAndSpriteTypes()
    {
        UIButtonActivate button = Add<UIButtonActivate>("Button");
        button.target = new GameObject("Target");
        // With state false, a click deactivates the target rather than activating it.
        button.state = false;
        button.SendMessage("OnClick");
        Assert.False(button.target.activeSelf);
        ObjectActvaterAndDeactivater toggler = Add<ObjectActvaterAndDeactivater>("Toggler");
        GameObject on = new GameObject("On"), both = new GameObject("Both"), off = new GameObject("Off");
        on.SetActive(false);
        toggler.EnableObjects.AddRange(new[] { on, both });
        toggler.DisbaleObjects.AddRange(new[] { both, off });
        toggler.EnableDisable();
        // "Both" sits in both lists and ends inactive, so deactivation wins over activation. "Off"
        // was active and is turned off.
        Assert.Equal(new[] { true, false, false }, new[] { on.activeSelf, both.activeSelf, off.activeSelf });
        Assert.Equal(new[] { UISprite.Type.Filled, UISprite.Type.Sliced, UISprite.Type.Tiled },
            new UISprite[] { Add<UIFilledSprite>("F"), Add<UISlicedSprite>("S"), Add<UITiledSprite>("T") }.Select(s => s.type));
    }

    static MyAudioHelper Music(string clip)
    {
        MyAudioHelper helper = Add<MyAudioHelper>("Helper");
        // Length 100 keeps the clip far longer than any frame count used here.
        helper.Ac = new AudioClip { name = clip, length = 100 };
        return helper;
    }

    [Fact]
    public void MusicFollowsTheSceneAndTheSetting()
    {
        Music("song");
        AudioSource source = Add<AudioSource>("Music");
        source.gameObject.AddComponent<MyAudioManager>();
        Frames(1);
        Assert.True(source.isPlaying && source.clip.name == "song");
        MyAudioManager second = Add<AudioSource>("Music2").gameObject.AddComponent<MyAudioManager>();
        PlayerPrefs.SetInt("MusicActive", 0);
        Frames(1);
        // With MusicActive at 0, the second manager is destroyed and the music stops. The "boing"
        // sent now is not recorded: only two "song" entries exist.
        MyAudioManager.PayClip(new AudioClip { name = "boing" });
        Assert.True(second == null && !source.isPlaying && source.played.Count == 2);
        PlayerPrefs.SetInt("MusicActive", 1);
        Frames(1);
        // Turning music back on replays "song" before this "boing" is recorded, which gives the
        // list song, song, song, boing.
        MyAudioManager.PayClip(new AudioClip { name = "boing" });
        Assert.Equal(new[] { "song", "song", "song", "boing" }, source.played.Select(c => c.name));
        Application.LoadLevel("Next");
        // A new level whose helper carries the same clip must not restart it, so the count stays
        // 4.
        Music("song");
        Frames(1);
        Assert.Equal(4, source.played.Count);
        Application.LoadLevel("Last");
        // A helper with a different clip switches the source to "tune".
        Music("tune");
        Frames(1);
        Assert.True(source.isPlaying && source.clip.name == "tune");
    }

    [Fact]
    public void MusicStartsInTheFirstLevelWithAHelperAfterAStartWithout()
    {
        AudioSource source = Add<AudioSource>("Music");
        source.gameObject.AddComponent<MyAudioManager>();
        Frames(1);
        // The manager started with no helper. Music must still begin in the first level that has
        // one.
        Application.LoadLevel("Level");
        Music("song");
        Frames(1);
        Assert.True(source.isPlaying && source.clip.name == "song");
    }

    [Fact]
    public void AudioManagerPlaysOnTheFirstIdleChannelAndDropsWhenAllAreBusy()
    {
        AudioManager manager = Add<AudioManager>("Audio");
        AudioSource[] channels = { manager.gameObject.AddComponent<AudioSource>(), manager.gameObject.AddComponent<AudioSource>() };
        Frames(1);
        clsAudio sound = new clsAudio { Clip = new AudioClip { name = "pop", length = 0.5f }, Vloume = 0.4f };
        // Both channels take one call each. The third call is dropped because every channel is
        // still busy with the 0.5 s clip.
        for (int i = 0; i < 3; i++) EventDelegateManager.PlaySound(sound);
        Assert.Equal(new[] { 1, 1 }, channels.Select(c => c.played.Count));
        Assert.Equal(0.4f, channels[1].lastVolume);
        // Advancing 0.6 s outlasts the clip, so channel 0 is idle again and takes the next sound.
        Host.Play(0.6f);
        EventDelegateManager.PlaySound(sound);
        Assert.Equal(new[] { 2, 1 }, channels.Select(c => c.played.Count));
    }
}
