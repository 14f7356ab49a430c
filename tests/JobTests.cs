using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The stand-ins keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Puts every value the tests read back to a known start. DeleteAll empties the prefs file
    /// before myLevel and levelup are written. timeScale returns to 1 because the victory and
    /// game-over tests leave it at 0. No ad is ready and none counts as shown.
    /// </summary>
    static void Reset(int myLevel = 0, int levelup = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("myLevel", myLevel);
        PlayerPrefs.SetInt("levelup", levelup);
        Time.timeScale = 1;
        Advertisement.ready = HZInterstitialAd.available = HZVideoAd.available = false;
        Advertisement.shown = HZInterstitialAd.shown = HZVideoAd.shown = 0;
    }

    /// <summary>
    /// The single 0.02 s frame after building scene "1" is what runs Start on the GameManager.
    /// Assertions about the level's setup read the state that Start leaves.
    /// </summary>
    static GameManager Level(int myLevel, int levelup = 0)
    {
        Reset(myLevel, levelup);
        var gm = Scenes.Level();
        Host.Step(0.02f);
        return gm;
    }

    /// <summary>
    /// Every MonoBehaviour on the GameManager's object gets the message, the given number of times,
    /// all within the same frame.
    /// </summary>
    static void Send(GameManager gm, string message, object value, int times = 1)
    {
        for (int i = 0; i < times; i++) gm.gameObject.SendMessage(message, value);
    }

    [Fact]
    public void StartingALevelSetsItUp()
    {
        // With myLevel 5 the scene is expected to show only Levels[5], set 16 enemies and put the
        // player at x 30. That is PlayerPoints[3], since Scenes places point i at x 10*i. levelup
        // reads 2 here even though Reset wrote 0.
        var gm = Level(5);
        Assert.Equal(2, PlayerPrefs.GetInt("levelup"));
        Assert.True(Advertisement.isInitialized && HeyzapAds.started);
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 8).Where(i => gm.Levels[i].activeSelf));
        Assert.Equal(400, gm.PlayerHealth.value);
        Assert.Equal(400, gm.health);
        Assert.Equal(16, gm.EnemyHealth.maxValue);
        Assert.Equal(16, gm.EnemyHealth.value);
        Assert.Equal(30, gm.player.transform.position.x);
    }

    [Fact]
    public void KillingTheTargetUnlocksTheNextLevelAndShowsVictory()
    {
        // Level 1 with levelup 2: five kills leave the enemy slider at 1, so the sixth kill ends
        // the level. Only then does levelup rise to 3 and TotalKills reach 6.
        var gm = Level(1, 2);
        Send(gm, "TotalKill", 1, 5);
        Assert.Equal(1, gm.EnemyHealth.value);
        Assert.Equal(2, PlayerPrefs.GetInt("levelup"));
        Send(gm, "TotalKill", 1);
        Assert.Equal(6, PlayerPrefs.GetInt("TotalKills"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelup"));
        // Victory is not immediate. After 3 s and then 0.5 s of frames, menu 3 is open, is_touch
        // is set and time is stopped.
        Host.Step(3);
        Host.Step(0.5f);
        Assert.True(gm.menues[3].activeSelf);
        Assert.True(GameManager.is_touch);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothing()
    {
        // Finishing level 2 when levelup is already 5 must leave levelup at 5, not raise or lower
        // it.
        var gm = Level(2, 5);
        Send(gm, "TotalKill", 1, 8);
        Assert.Equal(5, PlayerPrefs.GetInt("levelup"));
    }

    [Fact]
    public void TheFirstReadyAdIsShownUnityAdsThenInterstitialThenVideo()
    {
        // Each call runs a fresh level 1 and sets the ad flags after that first frame, because
        // Reset inside Level clears them. It then wins with six kills, waits 3 s and returns how
        // many ads each SDK showed.
        int[] WinAndShown(bool unity, bool interstitial, bool video)
        {
            var gm = Level(1);
            (Advertisement.ready, HZInterstitialAd.available, HZVideoAd.available) = (unity, interstitial, video);
            Send(gm, "TotalKill", 1, 6);
            Host.Step(3);
            return new[] { Advertisement.shown, HZInterstitialAd.shown, HZVideoAd.shown };
        }
        // The four cases fix the priority. With nothing ready nothing shows, and each ready
        // network shuts out the ones after it: Unity Ads first, then the interstitial, then the
        // video.
        Assert.Equal(new[] { 0, 0, 0 }, WinAndShown(false, false, false));
        Assert.Equal(new[] { 0, 0, 1 }, WinAndShown(false, false, true));
        Assert.Equal(new[] { 0, 1, 0 }, WinAndShown(false, true, true));
        Assert.Equal(new[] { 1, 0, 0 }, WinAndShown(true, true, true));
    }

    [Fact]
    public void DamageBelowTwentyShowsGameOverOnce()
    {
        var gm = Level(1);
        Advertisement.ready = true;
        // 200 damage leaves health 100, which is not low enough: five seconds later the game-over
        // menu is still closed.
        Send(gm, "CalculatePlayerHealth", 200f);
        Assert.Equal(100, gm.health);
        Assert.Equal(100, gm.PlayerHealth.value);
        Host.Step(5);
        Assert.False(gm.menues[2].activeSelf);
        // Two more hits follow in the same frame. The checks after 3.5 s still expect one Unity
        // ad, not two, along with menu 2 open and time stopped.
        Send(gm, "CalculatePlayerHealth", 90f);
        Send(gm, "CalculatePlayerHealth", 5f);
        Host.Step(3);
        Host.Step(0.5f);
        Assert.True(gm.menues[2].activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void MenusOpenAndCloseAndTimeRunsAgain()
    {
        var gm = Level(1);
        // LoadMenu opens the menu and sets is_touch. UnLoadMenu closes it, clears is_touch and
        // sets timeScale back to 1, even after the test stopped time.
        gm.LoadMenu(1);
        Assert.True(gm.menues[1].activeSelf && GameManager.is_touch);
        Time.timeScale = 0;
        gm.UnLoadMenu(1);
        Assert.False(gm.menues[1].activeSelf || GameManager.is_touch);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeQuitsOnlyFromTheMainMenu()
    {
        // Escape is pressed for one frame in each scene, and Quit may be requested only while the
        // MainMenu scene is loaded.
        Level(1);
        Host.Press(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.False(Application.quitRequested);
        Scenes.MainMenu();
        Host.Press(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelButtonsBelowLevelupAreUnlocked()
    {
        // levelup 3 unlocks the buttons of levels 1 and 2 only. The extra LevelComplete on "back",
        // which has no Button and a name that is not a number, keeps num 0.
        Reset(0, 3);
        var buttons = Scenes.MainMenu();
        var plain = new GameObject("back").AddComponent<LevelComplete>();
        Host.Step(0.02f);
        Assert.Equal(new[] { true, true, false, false, false, false, false }, buttons.Select(b => b.GetComponent<Button>().interactable));
        Assert.Equal(0, plain.num);
    }

    [Fact]
    public void PickingALevelShowsAnAdThenLoadsTheLoadingScene()
    {
        Reset();
        var button = Scenes.MainMenu()[0];
        Host.Step(0.02f);
        HZInterstitialAd.available = true;
        // BtnControl stores the level in myLevel and shows the loading object at once. The
        // interstitial shows within 2 s, but the scene changes only after 0.5 s more. That load
        // destroys the button, so it converts to false.
        button.BtnControl(1);
        Assert.Equal(1, PlayerPrefs.GetInt("myLevel"));
        Assert.True(button.loading.activeSelf);
        Host.Step(2);
        Assert.Equal(1, HZInterstitialAd.shown);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Host.Step(0.5f);
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.False(button);
    }

    [Fact]
    public void BackLoadsSceneZeroOnlyForBack()
    {
        // BtnBack loads scene index 0 only for "back". With "next", scene "1" stays loaded.
        Level(1);
        var back = new GameObject("back").AddComponent<LevelComplete>();
        back.BtnBack("next");
        Assert.Equal("1", Application.loadedLevelName);
        back.BtnBack("back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void MusicPlaysFromTheStart()
    {
        // The second playstop call restarts the clip: time set to 12 goes back to 0.
        Scenes.MainMenu();
        var music = GameObject.Find("music");
        music.GetComponent<backgroundmusic>().playstop();
        Assert.True(music.audio.isPlaying);
        music.audio.time = 12;
        music.GetComponent<backgroundmusic>().playstop();
        Assert.Equal(0, music.audio.time);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void BulletSoundFollowsTheSetting(int sound, bool enabled)
    {
        Reset();
        PlayerPrefs.SetInt("sound", sound);
        Scenes.Level();
        Assert.Equal(enabled, GameObject.Find("bullet").audio.enabled);
    }
}
