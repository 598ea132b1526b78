// The host example: plays Unity's part for the scripts in src/ on the engine stand-in. It loads the menu,
// then reads one command a line until the input ends or the game quits:
//   tap NAME | wait SECONDS | send OBJECT METHOD [ARG] | look
using System;
using System.Globalization;
using UnityEngine;

Scenes.Start();
string line;
while (!Engine.Quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    // Looked up for any command with a second word, wait's number too, where it just finds
    // nothing; Find sees only active objects, so a prefab or hidden object counts as missing.
    var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    switch (words[0])
    {
        case "look":
            foreach (var g in Engine.Objects)
            {
                if (!g.activeInHierarchy)
                    continue;
                var p = g.transform.position;
                var sprite = g.GetComponent<SpriteRenderer>();
                var text = g.GetComponent<TextMesh>();
                var angle = g.transform.rotation.eulerAngles.z;
                // A line reads like logo x=0.00 y=6.96 logo: a sprite name wins over a TextMesh
                // text, and the tilt shows only when z is not 0.
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} x={1:0.00} y={2:0.00}{3}{4}", g.name, p.x, p.y,
                    sprite && sprite.sprite ? " " + sprite.sprite.name : text ? " \"" + text.text + "\"" : "",
                    angle != 0 ? " tilted " + angle + "°" : ""));
            }
            break;
        case "wait":
            // Rounds to whole frames: wait 0.5 steps 30 frames, wait 0.004 or a negative number
            // steps none.
            if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                Console.WriteLine("wait needs SECONDS, a number");
            else
                for (int frame = 0; frame < Math.Round(seconds * 60) && !Engine.Quit; frame++)
                    Engine.Step(1f / 60);
            break;
        case "tap" or "send":
            // A fourth word that parses as a number goes out as a double, else as the string;
            // Engine.Call converts it, so send X M 2 reaches an int parameter as 2.
            if (words.Length < (words[0] == "tap" ? 2 : 3))
                Console.WriteLine(words[0] == "tap" ? "tap needs the NAME of an object" : "send needs an OBJECT and a METHOD");
            else if (!target)
                Console.WriteLine("No active object is named " + words[1]);
            else if (words[0] == "send")
                target.SendMessage(words[2], words.Length < 4 ? null
                    : double.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : words[3]);
            else if (!Engine.Tap(words[1]))
                Console.WriteLine(words[1] + " takes no taps now");
            break;
        default:
            Console.WriteLine("Unknown command: " + words[0] + " (tap NAME, wait SECONDS, send OBJECT METHOD [ARG], look)");
            break;
    }
}
// The loop also ends when input runs out, so this prints only after a quit.
if (Engine.Quit)
    Console.WriteLine("The game quit.");
