// The start: plays the Unity player's part for this game. It registers the scene builders, loads
// Splash, plays it for one second, sends the splash animation's OnSplashComplete, then reads one
// command a line from standard input until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// A fixed seed, so that the same input plays the same game.
UnityEngine.Random.InitState(1);
Scenes.Register();
SceneManager.LoadScene("Splash");
Console.WriteLine("scene: Splash");
string scene = "Splash";
Frames(60);
UnityEngine.Object.FindObjectOfType<SplashController>().OnSplashComplete();
Report();

string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line);
    int count = 0;
    float dx = 0;
    if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out count)) Frames(count);
    else if (words[0] == "drag" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)) Drag(dx);
    else if (line.Trim() == "key escape")
    {
        Input.keysDown.Add(KeyCode.Escape);
        Frames(1);
        Input.keysDown.Clear();
    }
    else if (words[0] == "click" && words.Length == 2) Click(words[1]);
    else if (line.Trim() == "look") Look();
    else Console.WriteLine("unknown command: " + line);
}
if (Application.quitRequested) Console.WriteLine("quit");

void Report()
{
    string now = SceneManager.GetActiveScene().name;
    if (now != scene) Console.WriteLine("scene: " + now);
    scene = now;
}

void Frames(int n)
{
    for (int i = 0; i < n && !Application.quitRequested; i++)
    {
        PlayerLoop.Step(1 / 60f);
        Report();
    }
}

// A touch that goes down in the middle of the screen, moves dx pixels and lifts, a frame each.
void Drag(float dx)
{
    foreach (var (phase, x) in new[] { (TouchPhase.Began, 540f), (TouchPhase.Moved, 540 + dx), (TouchPhase.Ended, 540 + dx) })
    {
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 960) } };
        Frames(1);
    }
    Input.touches = new Touch[0];
}

void Click(string name)
{
    var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
    if (button == null) Console.WriteLine("no active button: " + name);
    else button.onClick.Invoke();
    Report();
}

// The active objects with their texts (the streets, couples and coin rows only counted), then the game's state.
void Look()
{
    foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Print(root, "");
    var game = GameController.GetInstance();
    string state = "scene " + scene + ", coins " + GameManager.instance.Coin;
    if (game != null)
    {
        state += ", status " + game.gameStatus + ", score " + game.score + ", speed " + Time.timeScale + ", player x " + game.player.center.x.ToString("0");
        if (game.currentLovers != null) state += ", next couple x " + game.currentLovers.center.x.ToString("0") + " y " + game.currentLovers.center.y.ToString("0");
    }
    Console.WriteLine(state);
}

void Print(Transform t, string indent)
{
    if (!t.gameObject.activeSelf) return;
    var text = t.GetComponent<Text>();
    Console.WriteLine(indent + t.name + (text != null ? ": " + text.text : ""));
    int pieces = 0;
    for (int i = 0; i < t.childCount; i++)
    {
        var child = t.GetChild(i);
        if (child.GetComponent<Street>() != null || child.GetComponent<Lovers>() != null || child.GetComponent<Coins>() != null)
        {
            if (child.gameObject.activeSelf) pieces++;
        }
        else Print(child, indent + "  ");
    }
    if (pieces > 0) Console.WriteLine(indent + "  (" + pieces + " active)");
}
