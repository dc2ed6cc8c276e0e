using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job, on the example's scene, sending Awake, Start and clicks as the engine does.
// All in one class, so they run one at a time.
public class JobTests
{
    readonly StringWriter output = new StringWriter();
    readonly UIManager ui;

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        // Without this, Find and FindGameObjectWithTag could return the previous test's Controller
        // or Car, which come first in the list.
        GameObject.all.Clear();
        Time.timeScale = 1;
        SceneManager.loadedScene = -1;
        // This is cleared before Wake because, as StartUp shows, a UIManager started while another
        // is Instance drops out of Find.
        ClearInstance();
        Console.SetOut(output);
        ui = Example.BuildScene();
        Example.Wake();
    }

    static void ClearInstance()
    {
        typeof(UIManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    void Click(string method, object value = null)
    {
        // Every component on that object gets the message, AudioManager and AdsManager included,
        // so a name that either of them defines runs there as well.
        ui.gameObject.SendMessage(method, value);
    }

    int Cash { get { return PlayerPrefs.GetInt("_Cash", 0); } }

    // What the stand-ins wrote since the last call.
    string Said()
    {
        // Returning and clearing in one step means each call sees only what was written since the
        // last call, so tests call it once to discard earlier lines.
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    static UIManager StartCopy(string name)
    {
        UIManager copy = new GameObject(name).AddComponent<UIManager>();
        copy.gameObject.SendMessage("Start");
        return copy;
    }

    [Fact]
    public void StartUp()
    {
        // The start-up values are 300 cash, with car 0 and environment 0 owned.
        Assert.Equal(300, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Car:0", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Environment:0", 0));
        Assert.Same(ui, UIManager.Instance);
        Assert.True(AudioManager.Instance.BGSource.isPlaying && AudioManager.Instance.BGSource.loop);

        // A second manager started while Instance is set must leave Instance alone and keep the
        // stored cash of 50.
        PlayerPrefs.SetInt("_Cash", 50);
        StartCopy("Copy");
        Assert.Null(GameObject.Find("Copy"));
        Assert.Same(ui, UIManager.Instance);
        Assert.Equal(50, Cash);

        // With Instance cleared, the new manager takes over, yet the stored 50 is kept, so the 300
        // is not granted again.
        ClearInstance();
        Assert.Same(StartCopy("Second"), UIManager.Instance);
        Assert.Equal(50, Cash);
    }

    [Fact]
    public void Play()
    {
        PlayerPrefs.SetInt("_Cash", 120);
        Click("OnPlayClick");
        Assert.True(ui._CarSelectionMenu.activeSelf);
        Assert.All(new[] { ui.CarSelectionCashText, ui.EnvironmentSelectionCashText, ui.AdvertCashText }, t => Assert.Equal("120", t.text));
        // Car_1 is index 0 and owned, so its price image is hidden, and the others show CarPrices
        // 250 and 500.
        Assert.Contains("Car_1: hidden, Car_2: 250, Car_3: 500", Example.Status(ui));
    }

    [Fact]
    public void CarSelection()
    {
        Click("OnPlayClick");
        // Buying car 1 takes 300 minus 250, leaving 50; the car is not selected yet and the menu
        // stays open.
        Click("OnCarSelection", 1);
        Assert.Equal(50, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Car:1", 0));
        Assert.Contains("Car_2: hidden", Example.Status(ui));
        Assert.False(PlayerPrefs.HasKey("SelectedCar:"));
        Assert.True(ui._CarSelectionMenu.activeSelf);

        // Car 2 costs 500, more than the 50 held, so the advert menu opens and nothing is spent.
        Click("OnCarSelection", 2);
        Assert.True(ui._AdvertMenu.activeSelf);
        Assert.Equal(50, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("Car:2", 0));

        // Clicking a car that is already owned selects it and moves on to the environment menu.
        Click("OnCarSelection", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar:", -1));
        Assert.False(ui._CarSelectionMenu.activeSelf);
        Assert.True(ui._EnvironmentSelectionMenu.activeSelf);
        Assert.Contains("Map_1: hidden, Map_2: 400", Example.Status(ui));
    }

    [Fact]
    public void MapSelection()
    {
        Click("OnPlayClick");
        Click("OnCarSelection", 0);
        // Environment 1 costs 400, more than the 300 held, so the advert menu opens instead; with
        // 450 stored, the next click leaves 50.
        Click("OnEnvironmentSelection", 1);
        Assert.True(ui._AdvertMenu.activeSelf);
        Assert.Equal(300, Cash);

        PlayerPrefs.SetInt("_Cash", 450);
        Click("OnEnvironmentSelection", 1);
        Assert.Equal(50, Cash);
        Assert.Contains("Map_2: hidden", Example.Status(ui));

        Click("OnEnvironmentSelection", 1);
        Assert.False(ui._EnvironmentSelectionMenu.activeSelf || ui._MainMenu.activeSelf);
        Assert.True(ui._Loading.activeSelf);
        Assert.Equal(3, SceneManager.loadedScene);
        Assert.False(AudioManager.Instance.BGSource.isPlaying);
    }

    [Fact]
    public void Settings()
    {
        Click("OnSettingsClick");
        Assert.True(ui._SettingScreen.activeSelf);
        Click("OnSettingsSelection", 1);
        Assert.Equal(0, PlayerPrefs.GetInt("IsGyro", -1));
        Assert.False(ui._SettingScreen.activeSelf);
        Click("OnSettingsSelection", 2);
        Assert.Equal(1, PlayerPrefs.GetInt("IsGyro", -1));
    }

    [Fact]
    public void CloseButtons()
    {
        GameObject[] screens = { ui._AdvertMenu, ui._SettingScreen, ui._CarSelectionMenu, ui._EnvironmentSelectionMenu, ui._Loading };
        string[] buttons = { "AdvertCloseButton", "SettingCloseButton", "CarSelectionCloseButton", "EnvironmentSelectionCloseButton", "HideLoading" };
        // All the screens are opened first, so each button has to turn off its own screen, and the
        // assertion message names the button that failed.
        foreach (GameObject screen in screens) screen.SetActive(true);
        for (int i = 0; i < screens.Length; i++)
        {
            Click(buttons[i]);
            Assert.False(screens[i].activeSelf, buttons[i]);
        }
    }

    [Fact]
    public void AdvertAndGift()
    {
        PlayerPrefs.SetInt("_Cash", 70);
        Said();
        Click("OnAdvertMoreClick");
        Assert.Contains("Advertisement.Show video", Said());
        Assert.Equal("70", ui.AdvertCashText.text);

        PlayerPrefs.SetInt("_Cash", 80);
        Click("OnGiftClick");
        string said = Said();
        Assert.Contains("Advertisement.Show rewardedVideo", said);
        Assert.DoesNotContain("Advertisement.Show video", said);
        Assert.Equal(80, Cash);
        Assert.Equal("80", ui.CarSelectionCashText.text);
    }

    [Fact]
    public void FreeGames()
    {
        Click("OnFreeGames");
        Assert.True(ui.moreGamesWindow.activeSelf);
    }

    [Fact]
    public void RateUsPrivacyAndLeaderboard()
    {
        ui.score = 120;
        Said();
        Click("OnRateUSClick");
        Click("privacy");
        Click("YuksekSkorlar");
        Click("skoruisle");
        Assert.Equal(new[] { "OpenURL itms://itunes.apple.com/us/app/apple-store/APP_STORE_ID?mt=8", "OpenURL https://privacy.example/policy",
            "KTGameCenter.ShowLeaderboard 122112", "KTGameCenter.SubmitScore 120 122112" }, Said().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void Pause()
    {
        Click("ShowPauseMenu");
        Assert.True(ui._PauseMenu.activeSelf);
        Click("HidePauseMenu");
        Assert.False(ui._PauseMenu.activeSelf);

        // VehicleManager on the Controller pauses through UIManager.Instance, and resuming is
        // expected to set timeScale back to 1 and hide the menu.
        GameObject.Find("Controller").SendMessage("OnPauseClick");
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui._PauseMenu.activeSelf);
        Click("OnResumeClick");
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui._PauseMenu.activeSelf);
    }

    [Fact]
    public void MainMenuFromPausedRace()
    {
        // The test starts paused at timeScale 0 with the music stopped, so the main menu click
        // must restore both and load build index 0.
        GameObject.Find("Controller").SendMessage("OnPauseClick");
        ui._MainMenu.SetActive(false);
        ui._GameOverMenu.SetActive(true);
        AudioManager.Instance.StopBG();
        Click("OnMainMenuClick");
        Assert.True(ui._MainMenu.activeSelf);
        Assert.False(ui._PauseMenu.activeSelf || ui._GameOverMenu.activeSelf);
        Assert.Equal(0, SceneManager.loadedScene);
        Assert.Equal(1, Time.timeScale);
        Assert.True(AudioManager.Instance.BGSource.isPlaying);
    }

    [Fact]
    public void Revive()
    {
        Transform car = GameObject.FindGameObjectWithTag("Player").transform;
        GameController game = GameObject.Find("Controller").GetComponent<GameController>();
        game.isGameRunning = true;
        Click("ShowResurrectMenu");
        Assert.False(game.isGameRunning);
        Assert.True(ui._ResurrectMenu.activeSelf);

        // A skipped video changes nothing: the menu stays open, the race stays stopped and the car
        // keeps x 12.
        Advertisement.result = ShowResult.Skipped;
        Click("OnShowVideo");
        Assert.True(ui._ResurrectMenu.activeSelf);
        Assert.False(game.isGameRunning);
        Assert.Equal(12, car.position.x);

        // A finished video moves the car from x 12 to 0 with y and z kept, resets rotation,
        // repairs it and restarts the race.
        Advertisement.result = ShowResult.Finished;
        Said();
        Click("OnShowVideo");
        Assert.Equal(new Vector3(0, 1, 40), car.position);
        Assert.Equal(Quaternion.identity, car.rotation);
        Assert.Contains("VehicleDamage.Repair Car", Said());
        Assert.True(game.isGameRunning);
        Assert.False(ui._ResurrectMenu.activeSelf);
    }

    [Fact]
    public void GameOver()
    {
        ui.score = 120;
        ui._ResurrectMenu.SetActive(true);
        Said();
        // The score of 120 is submitted, added to the 300 to make 420, then reset to 0.
        Click("OnGameOverClick");
        Assert.Contains("KTGameCenter.SubmitScore 120 145318", Said());
        Assert.False(ui._ResurrectMenu.activeSelf);
        Assert.True(ui._GameOverMenu.activeSelf);
        Assert.Equal(420, Cash);
        Assert.Equal(0, ui.score);

        Click("ShowGameOverMenu");
        Assert.Equal(420, Cash);
        Click("HideGameOverMenu");
        Assert.False(ui._GameOverMenu.activeSelf);
    }
}
