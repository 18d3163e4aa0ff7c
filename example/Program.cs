// The game's start: plays Unity's part. It loads the main menu, reads the player's input from standard input,
// one command a line, runs the frames and prints what the player would see (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using edu.melmeno.hci.listenerplugin;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public class Player
{
    readonly TextWriter output;
    /// <summary>
    /// Last line printed for each component or object, so Show prints only changes; it is emptied
    /// when the scene changes.
    /// </summary>
    readonly Dictionary<object, string> seen = new Dictionary<object, string>();
    /// <summary>
    /// How many of each AudioSource's played clips have already been printed.
    /// </summary>
    readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();
    string scene;

    public Player(TextWriter output) { this.output = output; }

    public static int Main(string[] args)
    {
        Scenes.Start(args.Contains("time-trial"));
        Player player = new Player(Console.Out);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) player.Do(line);
        // Host.quit is set by Application.Quit, so "quit" is printed only when the game asked to
        // quit, not when input ran out.
        if (Host.quit) Console.WriteLine("quit");
        return 0;
    }

    public void Do(string line)
    {
        // Text after '#' is dropped and runs of spaces count as one, so "frames 60  # wait" gives
        // frames and 60; a command missing its arguments throws, as nothing here catches it.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "imu":
                Wearable.Send(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), Number(w[4]));
                break;
            case "head":
                // Angles in degrees, applied to the live object named Head; with no such object
                // Find gives null and this line throws.
                GameObject.Find("Head").transform.localRotation = Quaternion.Euler(Number(w[1]), Number(w[2]), Number(w[3]));
                break;
            case "press":
                // Names are matched as written: Input.GetKey compares the KeyCode name, so "press
                // W" holds W until "release W".
                Host.held.Add(w[1]);
                break;
            case "release":
                Host.held.Remove(w[1]);
                break;
            case "click":
                // The words after click are joined with single spaces to form the button object's
                // name; Host.Click does nothing for a disabled button.
                Host.Click(GameObject.Find(string.Join(" ", w.Skip(1))).GetComponent<Button>());
                break;
            case "frames":
                // Stops early once the game quits; the report comes after all the frames, so only
                // the net change since the last report shows.
                for (int i = 0; i < int.Parse(w[1]) && !Host.quit; i++) Host.Frame();
                Report();
                break;
            default:
                output.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads the same in every locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    //what changed for the player since the last report
    void Report()
    {
        // A new scene forgets what was seen and heard, so everything in it is reported afresh.
        if (Host.scene != scene)
        {
            scene = Host.scene;
            seen.Clear();
            heard.Clear();
            output.WriteLine("scene " + scene);
        }
        foreach (GameObject g in Host.Live())
        {
            foreach (TextMesh t in g.GetComponents<TextMesh>()) Show(t, g.name + ": " + t.text.Replace("\n", " / "), g.name + ": ");
            foreach (Text t in g.GetComponents<Text>()) Show(t, g.name + ": " + t.text, g.name + ": ");
            // For renderers and canvases the unreported value is "shown": one that first appears
            // shown prints nothing, one that first appears hidden prints "name hidden", and later
            // flips print either way.
            foreach (Renderer r in g.GetComponents<Renderer>()) Show(r, g.name + (r.enabled ? " shown" : " hidden"), g.name + " shown");
            foreach (Canvas c in g.GetComponents<Canvas>()) Show(c, g.name + (c.enabled ? " shown" : " hidden"), g.name + " shown");
            foreach (AudioSource a in g.GetComponents<AudioSource>())
            {
                // A source not yet counted gives 0, so all of its plays print.
                heard.TryGetValue(a, out int before);
                foreach (AudioClip clip in a.played.Skip(before)) output.WriteLine("sound " + clip.name);
                heard[a] = a.played.Count;
            }
        }
        // Components last reported as shown whose object has since been destroyed print "hidden"
        // once; the list is taken first because Show writes to seen while the loop runs.
        foreach (Component gone in seen.Keys.OfType<Component>().Where(c => !c.gameObject && seen[c].EndsWith(" shown")).ToList())
            Show(gone, gone.name + " hidden", "");
        GameObject plane = GameObject.Find("AIRPLANE");
        // Positions print with one decimal, so after its first report the plane line appears only
        // when a coordinate changes at that precision, e.g. x going from 1.04 to 1.06 shows as 1.0
        // to 1.1.
        if (plane) Show(plane, "AIRPLANE at " + plane.transform.position, "");
    }

    void Show(object thing, string now, string unshown)
    {
        // A thing seen before prints when its line changed; a new one prints unless its line
        // equals the given unreported value.
        if (seen.TryGetValue(thing, out string before) ? before != now : now != unshown) output.WriteLine(now);
        seen[thing] = now;
    }
}
