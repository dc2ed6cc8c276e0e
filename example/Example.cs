using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the objects the menu scene and a race scene would hold, wakes
/// them, then sends each typed line to UIManager as a button click or an inspector setting.
/// </summary>
public static class Example {
    // The objects as the editor would set them; the menus are not woken yet.
    public static UIManager BuildScene()
    {
        GameObject menu = new GameObject("UIManager");
        UIManager ui = menu.AddComponent<UIManager>();
        AudioManager audio = menu.AddComponent<AudioManager>();
        audio.BGSource = menu.AddComponent<AudioSource>();
        audio.SFXSource = menu.AddComponent<AudioSource>();
        audio.MenuBG = new AudioClip();
        audio.ButtonClick = new AudioClip();
        menu.AddComponent<AdsManager>();
        foreach (FieldInfo f in Fields(typeof(GameObject)))
        {
            GameObject screen = new GameObject(f.Name);
            screen.SetActive(f.Name == "_MainMenu");
            f.SetValue(ui, screen);
        }
        foreach (FieldInfo f in Fields(typeof(Text))) f.SetValue(ui, new GameObject(f.Name).AddComponent<Text>());
        for (int i = 1; i <= 3; i++) Item("Car_" + i, "CarUI", ui._CarSelectionMenu);
        for (int i = 1; i <= 2; i++) Item("Map_" + i, "EnvUI", ui._EnvironmentSelectionMenu);
        ui.CarPrices = new[] { 0, 250, 500 };
        ui.EnvironmentPrices = new[] { 0, 400 };

        GameObject controller = new GameObject("Controller");
        controller.AddComponent<VehicleManager>();
        controller.AddComponent<GameController>();
        GameObject car = new GameObject("Car");
        car.tag = "Player";
        car.AddComponent<VehicleDamage>();
        car.transform.position = new Vector3(12, 1, 40);
        return ui;
    }

    // UIManager's own fields of that type: the screens, or the cash labels.
    static IEnumerable<FieldInfo> Fields(Type type)
    {
        return typeof(UIManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == type);
    }

    static void Item(string name, string tag, GameObject screen)
    {
        GameObject item = new GameObject(name);
        item.tag = tag;
        item.transform.parent = screen.transform;
        GameObject image = new GameObject("Image");
        image.AddComponent<Text>();
        image.transform.parent = item.transform;
    }

    // Awake, then Start, to every object, as the engine does.
    public static void Wake()
    {
        foreach (GameObject g in GameObject.all.ToArray()) g.SendMessage("Awake");
        foreach (GameObject g in GameObject.all.ToArray()) g.SendMessage("Start");
    }

    // One line of what a player would see.
    public static string Status(UIManager ui)
    {
        var open = Fields(typeof(GameObject)).Select(f => (GameObject)f.GetValue(ui)).Where(g => g.activeSelf).Select(g => g.name);
        var prices = GameObject.all.Where(g => g.tag == "CarUI" || g.tag == "EnvUI").Select(g => g.transform.FindChild("Image").gameObject)
            .Select(i => i.transform.parent.gameObject.name + ": " + (i.activeSelf ? i.GetComponent<Text>().text : "hidden"));
        return "open: " + string.Join(" ", open) + " | cash: " + ui.CarSelectionCashText.text + " | " + string.Join(", ", prices)
            + " | SelectedCar: " + PlayerPrefs.GetInt("SelectedCar:", -1) + " | IsGyro: " + PlayerPrefs.GetInt("IsGyro", -1)
            + " | timeScale: " + Time.timeScale + " | running: " + GameObject.Find("Controller").GetComponent<GameController>().isGameRunning
            + " | x: " + GameObject.FindGameObjectWithTag("Player").transform.position.x;
    }

    // Each line is a UIManager method with an optional int (OnCarSelection 1) or a field and its value (score 120).
    public static void Main()
    {
        UIManager ui = BuildScene();
        Wake();
        Console.WriteLine(Status(ui));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                FieldInfo field = typeof(UIManager).GetField(words[0]);
                if (field != null) field.SetValue(ui, int.Parse(words[1]));
                else ui.gameObject.SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Console.WriteLine(Status(ui));
        }
    }
}
