using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the menu scene that Unity's scene file would hold, assigns the
/// scripts' inspector fields, runs the frames and clicks the buttons that a user names.
/// </summary>
public class Scene
{
    /// <summary>
    /// Printed by Type for any line it cannot act on; a method's button is reached by typing the
    /// method's exact name alone on a line.
    /// </summary>
    public const string Usage = "Type a public method of MainMenuScript, `level N` or `wait N`.";
    public readonly MainMenuScript Menu;
    public readonly Transform Levels;
    /// <summary>
    /// Root objects in creation order; Print walks only these, so the per-method buttons made in
    /// the constructor are never printed.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();
    readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    public Scene()
    {
        // Drops any earlier Scene's objects, pending Starts and coroutines, so GameObject.Find and
        // the frame loop see only this one; PlayerPrefs are not touched, so saved values carry
        // over to the next Scene.
        Engine.Clear();
        // The overlay comes first, so that it is awake before MainMenuScript hides it.
        Root("LoadingScreen", true).AddComponent<LoadingScreen46>();
        // Created inactive so that MainMenuScript, added next, gets no Awake or OnEnable while its
        // fields are still unset; root.SetActive(true) below wakes it and its active children with
        // the tree complete.
        GameObject root = Root("Menu", false);
        Menu = root.AddComponent<MainMenuScript>();
        Transform menu = root.transform;
        Menu.MainMenu_Canvas = Add("MainMenu_Canvas", menu, true);
        Menu.TruckSelection_Canvas = Add("TruckSelection_Canvas", menu, false);
        Menu.Settings_Canvas = Add("Settings_Canvas", menu, false);
        Menu.Canvas_camera = Add("Canvas_camera", menu, true);
        Menu.All_Scenes = new[] { Add("Scene0", menu, true), Add("Scene1", menu, true) };
        Menu._message = Text("_message", menu);
        Menu.bgSound = Add("bgSound", menu, true).AddComponent<AudioSource>();
        Menu.buttonSound = Add("buttonSound", menu, true).AddComponent<AudioSource>();

        Transform main = Menu.MainMenu_Canvas.transform;
        Menu.money = Text("Points", main);
        Menu.RateUsButton = Add("RateUsButton", main, true);
        Menu.RateDialog = Add("RateDialog", main, false);

        Transform settings = Menu.Settings_Canvas.transform;
        Menu.Controls = new[] { Add("Controls0", settings, false), Add("Controls1", settings, false) };
        Menu.SoundFX = new[] { Add("SoundFX0", settings, false), Add("SoundFX1", settings, false) };
        Menu.Music = new[] { Add("Music0", settings, false), Add("Music1", settings, false) };

        Transform trucks = Menu.TruckSelection_Canvas.transform;
        Menu.VehicleSelectionMoney = Text("VehicleSelectionMoney", trucks);
        Menu.price = Text("Price", trucks);
        Menu.Trucks = new[] { Add("Truck0", trucks, true), Add("Truck1", trucks, true), Add("Truck2", trucks, true) };
        Menu._price = new[] { 0, 200, 500 };
        Menu.Left_Button = Add("Left_Button", trucks, true);
        Menu.Right_Button = Add("Right_Button", trucks, true);
        Menu.Vehicle_Lock = Add("Vehicle_Lock", trucks, false);
        Menu.Vehicle_Select_Back = Add("Vehicle_Select_Back", trucks, true);
        Menu.AreYouSure_Dialog = Add("AreYouSure_Dialog", trucks, false);
        Menu.Insufficient_Money = Add("Insufficient_Money", trucks, false);

        // LevelSelectionScript plays the click sound of its root, so the level canvas is a root.
        GameObject canvas = Root("LevelSelection_Canvas", false);
        canvas.AddComponent<AudioSource>();
        Menu.LevelSelection_Canvas = canvas;
        GameObject grid = Add("LevelSelection", canvas.transform, true);
        LevelSelectionScript levels = grid.AddComponent<LevelSelectionScript>();
        // Five level buttons, Level0 to Level4; Type's `level N` accepts N from 0 to
        // Levels.childCount - 1, so 0 to 4 here.
        for (int i = 0; i < 5; i++)
        {
            Add("Level" + i, grid.transform, true).AddComponent<Button>();
        }
        levels.lockImage = Add("lockImage", canvas.transform, true);
        levels.lockImage.AddComponent<Button>();
        levels.points = Text("points", canvas.transform);
        Levels = grid.transform;

        // Unity's buttons call the menu's public methods by name.
        foreach (MethodInfo method in typeof(MainMenuScript).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Each button is a new active root object that is not in roots, so it is never
            // printed; the foreach variable is fresh on each pass, so each listener invokes its
            // own method.
            Button button = new GameObject(method.Name).AddComponent<Button>();
            button.onClick.AddListener(() => method.Invoke(Menu, null));
            buttons[method.Name] = button;
        }

        root.SetActive(true);
        // Runs the Starts that the activation queued and any coroutines due at the current time,
        // so Main prints a started menu.
        Engine.Frame(0);
    }

    GameObject Root(string name, bool active)
    {
        GameObject root = new GameObject(name);
        root.SetActive(active);
        roots.Add(root);
        return root;
    }

    static GameObject Add(string name, Transform parent, bool active)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        child.SetActive(active);
        return child;
    }

    static Text Text(string name, Transform parent)
    {
        return Add(name, parent, true).AddComponent<Text>();
    }

    /// <summary>Does what a line of input says, runs a frame and prints the screen.</summary>
    public void Type(string line)
    {
        // RemoveEmptyEntries drops repeated spaces, so "  wait   2 " still counts as the two words
        // `wait` and `2`.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0;
        if (words.Length == 1 && buttons.TryGetValue(words[0], out Button button))
        {
            button.onClick.Invoke();
        }
        else if (words.Length == 2 && words[0] == "level" && int.TryParse(words[1], out int n) && n >= 0 && n < Levels.childCount)
        {
            Level(n).onClick.Invoke();
        }
        else if (!(words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds)))
        {
            Console.WriteLine(Usage);
        }
        // Every line, a click included, ends with a frame, so objects that the click enabled get
        // their Start before the screen is printed.
        Engine.Frame(seconds);
        Print();
    }

    // A level's button, or its lock's where it has one.
    Button Level(int n)
    {
        // Prefers a child named Lock over the level's own Button, so clicking a locked level
        // clicks its lock.
        Transform level = Levels.GetChild(n);
        for (int i = 0; i < level.childCount; i++)
        {
            if (level.GetChild(i).name == "Lock")
            {
                return level.GetChild(i).GetComponent<Button>();
            }
        }
        return level.GetComponent<Button>();
    }

    /// <summary>Prints each active object, indented under its parent, with its text.</summary>
    public void Print()
    {
        Console.WriteLine("--");
        foreach (GameObject root in roots)
        {
            Print(root.transform, "");
        }
    }

    static void Print(Transform shown, string indent)
    {
        // activeSelf is enough here, because the walk never descends below an inactive parent.
        if (!shown.gameObject.activeSelf)
        {
            return;
        }
        Text text = shown.GetComponent<Text>();
        // A Text two levels below a root prints as four spaces, its name, a space and its text in
        // quotes.
        Console.WriteLine(indent + shown.name + (text == null ? "" : " \"" + text.text + "\""));
        for (int i = 0; i < shown.childCount; i++)
        {
            Print(shown.GetChild(i), indent + "  ");
        }
    }
}

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        scene.Print();
        // Stops when ReadLine returns null at the end of input.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            scene.Type(line);
        }
    }
}
