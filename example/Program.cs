/*
 * Run registers the scene builders, clears the quit flag and loads Title, then passes each input
 * line to Command until input ends or a script sets Engine.quit. Command splits the line on spaces
 * and acts on the first word. Key and button record an input and step one 0.02-second frame so
 * scripts see it. Move places the Player-tagged object without stepping, wait steps whole frames,
 * and show prints every object's name, active state, position, sprite and any meter fill.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: it builds the scenes, then reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    const float FrameTime = 0.02f;

    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Scenes.Register();
        // Engine.quit is static, so a quit left over from an earlier run would end this loop
        // before it reads a line.
        Engine.quit = false;
        Engine.Load("Title");
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line has no words, so it becomes "" and falls to default, which prints it as
        // unknown.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "key":
                // A missing word or a key name that is not in KeyCode throws here instead of being
                // reported.
                Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Step(FrameTime);
                break;
            case "button":
                Input.buttons.Add(words[1]);
                Engine.Step(FrameTime);
                break;
            case "move":
                // Find gives null in a scene with no Player, such as Title, and the next line then
                // throws.
                GameObject player = Engine.objects.Find(o => o.tag == "Player");
                player.transform.position = new Vector3(Number(words[1]), Number(words[2]), 0f);
                break;
            case "wait":
                // "wait 0.1" gives 0.1 / 0.02 = 5 frames, and the loop stops early once a frame
                // sets quit.
                for (int frame = (int)MathF.Round(Number(words[1]) / FrameTime); frame > 0 && !Engine.quit; frame--)
                {
                    Engine.Step(FrameTime);
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        foreach (GameObject o in Engine.objects)
        {
            Vector3 p = o.transform.position;
            string state = o.activeSelf ? "active" : "inactive";
            string sprite = o.GetComponent<SpriteRenderer>()?.sprite?.name ?? "-";
            Console.WriteLine(FormattableString.Invariant($"{o.name} {state} ({p.x:0.00}, {p.y:0.00}) {sprite}"));
            Image meter = o.GetComponent<Image>();
            if (meter != null)
            {
                Console.WriteLine(FormattableString.Invariant($"meter {meter.fillAmount:0.00}"));
            }
        }
    }
}
