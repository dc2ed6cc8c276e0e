using System.Reflection;
using UnityEngine;
using Xunit;

// One test a job, sent through UIManager as the engine sends it. All in one class, so they run one at a time.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        GameObject.all.Clear();
        typeof(UIManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void StartUp()
    {
        GameObject menu = new GameObject("Menu");
        UIManager ui = menu.AddComponent<UIManager>();
        AudioManager audio = menu.AddComponent<AudioManager>();
        audio.BGSource = menu.AddComponent<AudioSource>();
        menu.SendMessage("Awake");
        menu.SendMessage("Start");
        Assert.Equal(300, PlayerPrefs.GetInt("_Cash", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Car:0", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Environment:0", 0));
        Assert.Same(ui, UIManager.Instance);
        Assert.True(audio.BGSource.isPlaying && audio.BGSource.loop);

        PlayerPrefs.SetInt("_Cash", 50);
        new GameObject("Copy").AddComponent<UIManager>().gameObject.SendMessage("Start");
        Assert.Null(GameObject.Find("Copy"));
        Assert.Same(ui, UIManager.Instance);
        Assert.Equal(50, PlayerPrefs.GetInt("_Cash", 0));
    }
}
