// Plays Unity's part for the game's scripts: opens scene 0, runs the frames at 60 a second, passes on the
// user's commands (one a line on standard input) and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every command moves the game on in whole frames of this length, so at 60 a second a wait of
    /// 1 second is 60 steps.
    /// </summary>
    const float Frame = 1 / 60f;

    public static void Main()
    {
        // Use has to come first: it hands Host the builder that Load calls to make scene 0, the
        // splash.
        Scenes.Use();
        Host.Load(Scenes.BuildOrder[0]);
        string line;
        // Reading stops at the end of standard input, or before the next line once a script has
        // called Application.Quit, which sets QuitRequested.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            Command(line);
        if (Host.QuitRequested) Console.WriteLine("quit");
    }

    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line leaves words empty, and
        // FirstOrDefault gives null, which does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "wait": Wait(Number(words[1])); break;
            case "click": Host.Click(false); Host.Step(Frame); break;
            case "press": Press(words[1]); break;
            case "drag": Drag(Number(words[1]), Number(words[2])); break;
            case "load": Host.Load(words[1]); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: wait S, click, press NAME, drag DX DY, load NAME, show"); break;
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 reads as a half whatever the machine's number format.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Wait(float seconds)
    {
        // The frame count is rounded: wait 0.5 gives 0.5 / (1/60) = 30 frames, and the loop also
        // stops as soon as a frame sets QuitRequested.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Host.QuitRequested; i++)
            Host.Step(Frame);
    }

    /// <summary>
    /// Behaviours on active objects, with the objects in creation order, so Press and Drag take the
    /// first match in that order.
    /// </summary>
    static IEnumerable<MonoBehaviour> Behaviours() =>
        Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

    // The on-screen button wired to the public method NAME of an active behaviour.
    static void Press(string name)
    {
        // DeclaredOnly keeps to methods the behaviour's own class declares, so an inherited public
        // method such as MonoBehaviour.StartCoroutine is not taken for a button.
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        var (behaviour, method) = Behaviours().Select(b => (b, b.GetType().GetMethod(name, flags))).FirstOrDefault(p => p.Item2 != null);
        // When no behaviour declares the method, the default tuple leaves behaviour null.
        if (behaviour == null)
        {
            Console.WriteLine($"no button {name} here");
            return;
        }
        // As with a button in Unity, the frame's Update sees the mouse go down over a button, and
        // the queued method then runs, with no arguments, later in that same frame.
        Host.Click(true);
        Host.Later(() => method.Invoke(behaviour, null));
        Host.Step(Frame);
    }

    static void Drag(float dx, float dy)
    {
        // The casts below expect this same behaviour to handle the start and the end of a drag as
        // well.
        var picture = Behaviours().OfType<IDragHandler>().FirstOrDefault();
        if (picture == null)
        {
            Console.WriteLine("nothing to drag here");
            return;
        }
        var data = new PointerEventData();
        Host.Click(true);
        Host.Later(() => ((IBeginDragHandler)picture).OnBeginDrag(data));
        Host.Step(Frame);
        Host.Step(Frame);
        // The drag is spread over ten frames: drag 100 -50 moves the mouse by (10, -5) each frame,
        // and each move is followed by OnDrag with the same event data.
        const int steps = 10;
        for (int i = 0; i < steps; i++)
        {
            // The move is relative to wherever the mouse last was, because the position carries
            // over between commands.
            Host.MoveMouse(Input.mousePosition + new Vector3(dx / steps, dy / steps, 0));
            Host.Later(() => picture.OnDrag(data));
            Host.Step(Frame);
        }
        Host.Later(() => ((IEndDragHandler)picture).OnEndDrag(data));
        Host.Step(Frame);
    }

    static void Show()
    {
        Console.WriteLine("showing scene " + SceneManager.GetActiveScene().name);
        foreach (var g in Host.Objects.Where(g => g.activeInHierarchy))
        {
            var line = $"  {g.name} {g.transform.position}";
            var scale = g.transform.localScale;
            if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += " scale " + scale;
            if (g.GetComponent<Text>() is { } text) line += $" \"{text.text}\"";
            if (g.GetComponent<Image>()?.sprite is { } sprite) line += " sprite " + sprite.name;
            // AddComponent sets an Animator's public lastTrigger to an empty string, so an
            // animator shows no anim until SetTrigger has named one.
            if (g.GetComponent<Animator>() is { lastTrigger: not "" } animator) line += " anim " + animator.lastTrigger;
            if (g.GetComponent<PlayerController>() is { } player) line += $" rank {player.rank} laps {player.lapsCount}";
            if (g.GetComponent<AIController>() is { } ai) line += $" rank {ai.rank} laps {ai.lapsCount}";
            Console.WriteLine(line);
        }
        Console.WriteLine($"timeScale {Time.timeScale}, volume {AudioListener.volume}");
    }
}
