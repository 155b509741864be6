// Does Unity's part for Evbefen: builds the scene that the scripts expect, runs the player loop,
// shows the screen as text and turns typed commands into button clicks.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

// The constructor calls PlayerLoop.NewScene first, which clears every object, waiting coroutine,
// the clock and the quit flag, so the Scene has to be built before anything else is created.
var scene = new Scene();
// One fixed frame: Math.Round(0.02 / 0.02) is 1 Step, which runs Awake and Start on every script
// the constructor added, then FixedUpdate, so the first screen shows what they set up.
scene.Run(0.02);
Console.Write(scene.Screen());
string line;
// The loop stops when a script calls Application.Quit, or when input ends and ReadLine returns
// null.
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
{
    scene.Click(line.Trim());
    // Each command is followed by 5 simulated seconds, 250 frames, which is longer than any of the
    // 3 s and 6 s videos; Run stops early once quit is set.
    scene.Run(5);
    Console.Write(scene.Screen());
}

public class Scene
{
    public readonly GameSystem game;
    public readonly VideoSystem videos;
    public readonly Text centertext;

    public Scene()
    {
        PlayerLoop.NewScene();
        var system = new GameObject("GameSystem");
        game = system.AddComponent<GameSystem>();
        system.AddComponent<Questions>();
        videos = system.AddComponent<VideoSystem>();
        new GameObject("Main Camera").AddComponent<Camera>();
        // in the order the code plays them; the answer videos outlast the 4.5 s before the next button
        string[] names = { "title", "quiz start", "quiz end", "right answer", "wrong answer" };
        // Lengths pair with names by index; a copy made by Instantiate counts as playing for this
        // many seconds from its creation, while enabled.
        double[] lengths = { 3, 3, 3, 6, 6 };
        videos.videosprefab = names.Select((name, i) =>
        {
            var video = new GameObject(name).AddComponent<VideoPlayer>();
            video.length = lengths[i];
            return video;
        }).ToArray();
        videos.videoinstance = new GameObject("video").AddComponent<VideoPlayer>();
        centertext = new GameObject("centertext").AddComponent<Text>();
        // GameSystem keeps centertext non-public, so it is set by reflection; if no such instance
        // field exists, GetField returns null and SetValue throws.
        typeof(GameSystem).GetField("centertext", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, centertext);
        // Range(1, 4) yields 1 to 4, so the objects are button1 to button4; game.buttons holds
        // each Text, and Click reaches the MyButton on the same object through GetComponent.
        game.buttons = Enumerable.Range(1, 4).Select(i =>
        {
            var button = new GameObject("button" + i);
            var text = button.AddComponent<Text>();
            var mybutton = button.AddComponent<MyButton>();
            mybutton.valuename = text;
            mybutton.system = system;
            return text;
        }).ToArray();
        game.StartButton = new GameObject("StartButton");
        game.StartButton.AddComponent<startbutton>().system = system;
        game.nextbutton = new GameObject("nextbutton");
        game.nextbutton.AddComponent<nextbutton>().system = system;
        game.uievent = new GameObject("EventSystem").AddComponent<EventSystem>();
        game.TAnimCtrl = Animated<Objectanime>("TAnimCtrl");
        game.BAnimCtrl = Animated<Objectanime>("BAnimCtrl");
        game.BGAnimCtrl = Animated<Objectanime>("BGAnimCtrl");
        game.NAnimCtrl = Animated<NextObjectanime>("NAnimCtrl");
        game.Bimage = new GameObject("Bimage");
        game.scoretxt = new GameObject("scoretxt").AddComponent<Text>();
    }

    static GameObject Animated<T>(string name) where T : MonoBehaviour, new()
    {
        var animated = new GameObject(name);
        animated.AddComponent<Animator>();
        animated.AddComponent<T>();
        return animated;
    }

    // as Unity's EventSystem would deliver it: only while uievent is enabled and the button is on screen
    public void Click(string command)
    {
        // A disabled uievent blocks every command, including start and next.
        if (!game.uievent.enabled) return;
        if (command == "start" && game.StartButton.activeSelf) game.StartButton.GetComponent<startbutton>().quizstart();
        if (command == "next" && game.nextbutton.activeSelf) game.nextbutton.GetComponent<nextbutton>().skipcorrect();
        // A typed 3 reaches game.buttons[2]; text that is not a number from 1 to 4, or any number
        // while Bimage is hidden, is ignored.
        if (game.Bimage.activeSelf && int.TryParse(command, out int n) && n >= 1 && n <= 4) game.buttons[n - 1].GetComponent<MyButton>().click();
    }

    public void Run(double seconds)
    {
        // The frame count is seconds over 0.02, rounded: Run(4.4) takes 220 Steps and Run(0.1)
        // takes 5.
        for (int frame = 0; frame < Math.Round(seconds / 0.02) && !PlayerLoop.quit; frame++) PlayerLoop.Step();
    }

    public string Screen()
    {
        var screen = new StringBuilder("\n");
        // Instantiate names its copies with a (Clone) suffix, which is stripped here for display.
        if (videos.videoinstance.isPlaying) screen.AppendLine("video: " + videos.videoinstance.name.Replace("(Clone)", ""));
        if (game.scoretxt.enabled) screen.AppendLine("score: " + game.scoretxt.text);
        if (game.Bimage.activeSelf)
        {
            screen.AppendLine("Q: " + centertext.text);
            for (int i = 0; i < 4; i++) screen.AppendLine($"{i + 1}. {game.buttons[i].text}");
        }
        if (game.StartButton.activeSelf) screen.AppendLine("[start]");
        if (game.nextbutton.activeSelf) screen.AppendLine("[next]");
        if (PlayerLoop.quit) screen.AppendLine("The game has ended.");
        return screen.ToString();
    }
}
