/*
 * Tests the start scene and the shared services: loading through the loader scene, Escape
 * handling, the saved sound setting, the bell hint's pulse, the test-mode menu, and the sound and
 * music managers. Most tests load "start" and wait 6 s before any tapping. TestGame.Sounds,
 * TestGame.Loaded and EngineHost.QuitRequested record what happened, and the assertions read those
 * records after play.
 */
using UnityEngine;
using Xunit;

public class ShellTests
{
    /// <summary>
    /// Counts plays of the intro truck sound, which stands for the number of intro starts.
    /// </summary>
    static int IntroStarts()
    {
        return TestGame.Sounds.FindAll(s => s == "DPFF_SFX_IntroTruck").Count;
    }

    [Fact]
    public void ALoadGoesThroughTheLoaderSceneStartsTheSceneOnceAndIgnoresTaps()
    {
        TestGame.Load("start");
        TestGame.Play("wait 6");
        FireFighterLoader.LoadScene(SceneType.Intro);
        // While the load runs, IsLoading is true and a tap on StartButton has no effect, as the
        // missing hose-spray sound shows.
        Assert.True(FireFighterLoader.IsLoading);
        TestGame.Play("tap StartButton", "wait 3");
        Assert.False(FireFighterLoader.IsLoading);
        Assert.DoesNotContain("DPFF_SFX_IntroHoseSpray", TestGame.Sounds);
        // Leaving out uiscene, the loads go start, customloader, start, and the intro starts once
        // per load of start.
        Assert.Equal(new[] { "start", "customloader", "start" }, TestGame.Loaded.FindAll(s => s != "uiscene"));
        Assert.Equal(2, IntroStarts());
    }

    [Fact]
    public void EscapeQuitsTheIntroUnlessTheParentsPageCoversIt()
    {
        TestGame.Load("start");
        TestGame.Play("wait 6", "tap CsParentsButton", "wait 2", "key Escape");
        Assert.Equal("CsParentsPageLandscape", Application.loadedLevelName);
        // With the parents page open, Escape only closes it; after the page is closed, Escape
        // requests quit.
        Assert.False(EngineHost.QuitRequested);
        TestGame.Play("tap CsCloseButton", "wait 2", "key Escape");
        Assert.True(EngineHost.QuitRequested);
        // The flag is cleared so the later check only sees new requests.
        EngineHost.QuitRequested = false;
        // A house reached from the intro goes Home.
        TestGame.Play("house Office", "wait 3", "key Escape", "wait 3");
        Assert.False(EngineHost.QuitRequested);
        Assert.Equal("start", Application.loadedLevelName);
    }

    [Fact]
    public void TheSoundToggleIsSavedAndMutesTheNextIntro()
    {
        TestGame.Load("start");
        // Turning the toggle off writes soundEnabled false to PersistentData.xml. The next intro
        // plays the truck sound at zero volume while the ambient sound stays audible, and toggling
        // again turns sound back on.
        TestGame.Play("wait 6", "tap CsParentsButton", "wait 2", "tap CsSoundToggle", "tap CsCloseButton", "wait 2");
        Assert.Contains("<soundEnabled>false</soundEnabled>", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "PersistentData.xml")));
        TestGame.Play("wait 2");
        Assert.Equal(0f, GameObject.Find("DPFF_SFX_IntroTruck").GetComponent<AudioSource>().volume);
        Assert.True(GameObject.Find("SplashAmbient").GetComponent<AudioSource>().volume > 0f);
        TestGame.Play("wait 4", "tap CsParentsButton", "wait 2", "tap CsSoundToggle", "tap CsCloseButton", "wait 2");
        Assert.True(new FireFighterConnector().GetSoundEnabled());
    }

    [Fact]
    public void TheBellHintPulsesOnceWhateverTheShowsBefore()
    {
        TestGame.Load("start");
        TestGame.Play("wait 1");
        FireFighterUI ui = FireFighterUI.Instance;
        // Shows and hides the bell three times so that earlier shows cannot add pulses to the
        // final one.
        for (int i = 0; i < 3; i++)
        {
            ui.ShowButton(UIButtonType.Bell);
            TestGame.Play("wait 1");
            ui.HideAllButtons();
        }
        ui.ShowButton(UIButtonType.Bell);
        Transform body = GameObject.Find("BellBody").transform;
        int pulses = 0;
        bool big = false;
        for (int frame = 0; frame < 9 * 30; frame++)
        {
            EngineHost.Step(Commands.Frame);
            // Counts rising edges of the scale above 1.1, so a pulse that stays large for many
            // frames counts once.
            if (body.localScale.x > 1.1f && !big)
                pulses++;
            big = body.localScale.x > 1.1f;
        }
        ui.HideAllButtons();
        Assert.Equal(1, pulses);
    }

    [Fact]
    public void InTestModeTheMenuLoadsTheClickedScene()
    {
        TestGame.Load("start");
        // A click that no button takes in its frame is gone, as in Unity.
        TestGame.Play("wait 6", "click car", "tap CsParentsButton", "wait 2", "tap CsTestModeButton", "tap CsCloseButton", "wait 2", "click firestationlevel", "wait 2");
        // The "car" click made before test mode was on is dropped, and the last two loads are
        // customloader and then the clicked scene.
        Assert.True(GameScene.IsTestMode);
        Assert.DoesNotContain("car", TestGame.Loaded);
        Assert.Equal(new[] { "customloader", "firestationlevel" }, TestGame.Loaded.GetRange(TestGame.Loaded.Count - 2, 2));
    }

    [Fact]
    public void SoundsPlayAtTheHolderVolumeAndTheSameMusicIsNotRestarted()
    {
        TestGame.Load("start");
        TestGame.Play("wait 1");
        // An unknown collection name still plays the sound at the volume given, 0.5.
        AudioSource logo = SoundManager.Play("DPFF_SFX_IntroLogo", "NoSuchCollection", 0.5f, 0f);
        TestGame.Play("wait 0.1");
        Assert.Equal(0.5f, logo.volume, 3);
        TestGame.Sounds.Clear();
        BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicManager.MusicType.Splash);
        BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicManager.MusicType.Radio);
        BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicManager.MusicType.Radio);
        // The Splash request adds no sound, and the second Radio request does not restart the
        // music already playing, so only one RadioAmbient is recorded.
        Assert.Equal(new[] { "RadioAmbient" }, TestGame.Sounds);
        Assert.Equal("start", MusicSuplier.SupplyMusicClipForScene("introscene"));
    }

    [Fact]
    public void APlayingSoundKeepsItsClipThroughLookupsAndTakesANewVolume()
    {
        TestGame.Build(() =>
        {
            GameObject sounds = Scenes.Obj("TestSounds");
            // Loop is set to looping and gets an extra clip, Loop2. Copy is renamed to Loop, so
            // its name collides.
            Scenes.Set(Scenes.Holder(sounds.transform, "Loop", false), "looping", true).audioClips.Add(EngineHost.Clip("Loop2", 1f));
            // A holder whose sound name is taken is skipped, and the ones after it still register.
            Scenes.Set(Scenes.Holder(sounds.transform, "Copy", false), "soundName", "Loop");
            Scenes.Holder(sounds.transform, "Last", false);
            sounds.AddComponent<SoundDictionaryContainer>();
        });
        Assert.NotNull(SoundManager.Play("Last", "TestSounds"));
        AudioSource loop = SoundManager.Play("Loop", "TestSounds", 1f, 0f);
        // Repeated volume changes and IsPlaying lookups must not swap or restart the playing
        // source.
        for (int i = 0; i < 6; i++)
        {
            SoundManager.ChangeSoundVolume("Loop", 0.5f, "TestSounds");
            Assert.True(SoundManager.IsPlaying("Loop", "TestSounds"));
        }
        TestGame.Play("wait 0.1");
        Assert.Equal(0.5f, loop.volume, 3);
        // A fade of 0 stops the sound at once.
        SoundManager.Stop("Loop", "TestSounds", 0f);
        Assert.False(loop.isPlaying);
    }
}
