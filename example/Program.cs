// The host's part: what Unity's player would do. It loads the first scene, runs the frames, feeds
// the player's input (typed on standard input, one command a line) and shows the screen as text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const string Help = @"commands (one a line; frames are 1/60 s; NAME may hold spaces; # starts a comment line):
  step N                  run N frames
  key up|down|left|right N  hold an arrow key for N frames, then release it
  swipe X1 Y1 X2 Y2       one-finger swipe in screen pixels (1080x1920) over 5 frames
  tap [X Y]               tap (default: screen centre), then 2 frames
  click NAME              click the active button or toggle of that name
  toggle NAME on|off      set a toggle
  slider NAME VALUE       set a slider (or a scroll view's position)
  input NAME TEXT         type into an input field
  pause | resume          send the app to the background / bring it back
  screen                  print the scene and its active objects
  log on|off              the scripts' Debug.Log output (off by default: it floods every frame)
  help | quit";

    /// <summary>
    /// The number of Engine.Errors entries already printed. ShowErrors prints only the ones past
    /// it.
    /// </summary>
    static int errorsShown;

    static void Main()
    {
        // Invariant culture makes float input and output use '.', so "0.5" parses the same on
        // every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        // An unset or empty GAME_SERVER gives null, so the scripts keep their defaults. Trailing
        // slashes are trimmed before Url appends "/get.php".
        Scenes.Server = string.IsNullOrEmpty(server) ? null : server.TrimEnd('/');
        // Without GAME_DATA, saves go to "save" resolved against the working directory.
        Application.persistentDataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "save");
        Debug.unityLogger.logEnabled = false;
        // Scenes must be registered before Start, which loads "Splash Screen" by that name.
        Scenes.Register();
        Engine.Start("Splash Screen");
        Console.WriteLine("game started (" + SceneManager.GetActiveScene().name + "); type help for the commands");
        ShowErrors();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces count as one. A name containing double
            // spaces can therefore not be typed.
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (w[0] == "quit") break;
            string answer;
            // Any exception from a command (bad number, missing argument, unknown object) becomes
            // an "error:" line, and the loop goes on reading.
            try { answer = Run(w); }
            catch (Exception e) { answer = "error: " + e.Message; }
            Console.WriteLine(answer);
            ShowErrors();
        }
    }

    /// <summary>
    /// Each new error is shown as its first two lines, trimmed and joined with " | ". A null entry
    /// prints as empty.
    /// </summary>
    static void ShowErrors()
    {
        foreach (var e in Engine.Errors.Skip(errorsShown))
            Console.WriteLine("engine error: " + string.Join(" | ", (e ?? "").Split('\n').Take(2).Select(s => s.Trim())));
        errorsShown = Engine.Errors.Count;
    }

    static string Run(string[] w)
    {
        switch (w[0])
        {
            case "step":
                // A bare "step" runs one frame.
                int n = w.Length > 1 ? int.Parse(w[1]) : 1;
                Engine.Step(n);
                return "stepped " + n + " (" + SceneManager.GetActiveScene().name + ")";
            case "key":
                var key = w[1] switch
                {
                    "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow, "left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow,
                    _ => throw new Exception("key up|down|left|right N")
                };
                int frames = int.Parse(w[2]);
                // The key is pressed, held for the given frames, then released.
                Engine.SetKey(key, true);
                Engine.Step(frames);
                Engine.SetKey(key, false);
                return "held " + w[1] + " for " + frames;
            case "swipe":
                // The swipe is spread over 5 frames, and exactly those 5 frames are then run.
                Engine.Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), 5);
                Engine.Step(5);
                return "swiped";
            case "tap":
                // The default point is the screen centre, found with integer halves of
                // Screen.width and Screen.height.
                var at = w.Length >= 3 ? new Vector2(F(w[1]), F(w[2])) : new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
                Engine.Tap(at);
                Engine.Step(2);
                return "tapped " + at;
            case "click":
                return Click(Find(w, 0, out _));
            case "toggle":
                // The last word sets the toggle: "on" turns it on, and any other word turns it
                // off.
                var t = Find(w, 1, out var ta).GetComponent<Toggle>() ?? throw new Exception("not a toggle");
                t.isOn = ta[0] == "on";
                return t.name + " " + (t.isOn ? "on" : "off");
            case "slider":
                var go = Find(w, 1, out var sa);
                // A scroll view takes precedence over a slider on the same object; the value sets
                // its horizontal position.
                if (go.GetComponent<ScrollRect>() is ScrollRect sr) sr.horizontalNormalizedPosition = F(sa[0]);
                else (go.GetComponent<Slider>() ?? throw new Exception("not a slider")).value = F(sa[0]);
                return go.name + " set to " + sa[0];
            case "input":
                // With minArgs 0, "input Name 1 Bob" first tries "Name 1 Bob", then finds "Name 1"
                // and types "Bob". If the whole rest matches a name, the text is empty.
                var f = Find(w, 0, out var ia).GetComponent<InputField>() ?? throw new Exception("not an input field");
                f.text = string.Join(' ', ia);
                return f.name + " = \"" + f.text + "\"";
            case "pause":
            case "resume":
                Engine.Pause(w[0] == "pause");
                return "app " + w[0] + "d";
            case "screen":
                return Screen();
            case "log":
                // Only "log on" enables logging; a bare "log" or any other word disables it.
                Debug.unityLogger.logEnabled = w.Length > 1 && w[1] == "on";
                return "log " + (Debug.unityLogger.logEnabled ? "on" : "off");
            case "help":
                return Help;
            default:
                return "error: unknown command '" + w[0] + "' (try help)";
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The active object named by the longest run of words after the command, leaving at least minArgs words.</summary>
    static GameObject Find(string[] w, int minArgs, out string[] args)
    {
        // k counts down from w.Length - minArgs to 2, and w[1..k] is the candidate name. For
        // "toggle Music on" with minArgs 1, k = 2 gives "Music" and args = ["on"]. With too few
        // words the loop never runs and the exception is thrown.
        for (int k = w.Length - minArgs; k >= 2; k--)
        {
            // GameObject.Find returns only active objects, so hidden panels and buttons cannot be
            // named.
            var go = GameObject.Find(string.Join(' ', w[1..k]));
            if (go != null) { args = w[k..]; return go; }
        }
        throw new Exception("no active object named '" + string.Join(' ', w[1..Math.Max(1, w.Length - minArgs)]) + "'");
    }

    static string Click(GameObject go)
    {
        if (go.GetComponent<Button>() is Button b)
        {
            // A non-interactable or disabled button is reported, and no listener runs.
            if (!b.interactable || !b.enabled) return go.name + " is not interactable";
            // Calling OnPointerClick directly runs the click with no pointer event.
            b.OnPointerClick(null);
            return "clicked " + go.name;
        }
        if (go.GetComponent<Toggle>() is Toggle t)
        {
            // Clicking a toggle flips it, and the reply shows the new state.
            t.OnPointerClick(null);
            return go.name + " " + (t.isOn ? "on" : "off");
        }
        return "error: " + go.name + " has no button or toggle";
    }

    static string Screen()
    {
        var sb = new StringBuilder($"scene: {SceneManager.GetActiveScene().name}  (time {Time.time:0.0} s, timeScale {Time.timeScale})\n");
        // Only active root objects are printed. Print then descends only into children that are
        // activeSelf.
        foreach (var go in Engine.Live().Where(g => g.transform.parent == null && g.activeInHierarchy))
            Print(sb, go.transform, 0);
        return sb.ToString().TrimEnd();
    }

    static void Print(StringBuilder sb, Transform t, int depth)
    {
        sb.Append(' ', 2 * depth).Append(t.name);
        // Objects under a root named "Canvas" are UI, so their world position is left out.
        if (t.root.name != "Canvas") sb.Append(" @" + (Vector2)t.position);
        // Rotation and scale are printed only when they differ from 0 and 1.
        if (t.eulerAngles.z != 0) sb.Append($" turned {t.eulerAngles.z:0}");
        if (t.localScale.x != 1) sb.Append($" scale {t.localScale.x:0.##}");
        foreach (var c in t.gameObject.GetComponents<Component>()) sb.Append(Describe(c));
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Print(sb, t.GetChild(i), depth + 1);
    }

    static string Describe(Component c) => c switch
    {
        Text x => " \"" + x.text + "\"" + (x.enabled ? "" : " (hidden)"),
        Image x => (x.sprite ? " sprite " + Name(x.sprite) : "") + (x.overrideSprite ? " override " + Name(x.overrideSprite) : "")
            + (x.enabled ? "" : " (image off)") + (x.color.a < 1 ? $" alpha {x.color.a:0.00}" : ""),
        Button x => x.interactable && x.enabled ? " [button]" : " [button, not interactable]",
        Toggle x => " [toggle " + (x.isOn ? "on]" : "off]"),
        Slider x => $" [slider {x.value:0.##}]",
        InputField x => " [input \"" + x.text + "\"]",
        ScrollRect x => $" [scroll {x.horizontalNormalizedPosition:0.##}]",
        Animator x when x.parameters.Count + x.triggers.Count > 0 => " {" + string.Join(" ", x.parameters.Select(p => p.Key + "=" + p.Value))
            + (x.triggers.Count > 0 ? " triggers: " + string.Join(",", x.triggers.Distinct()) : "") + "}",
        AudioSource x => " [audio " + (!x.enabled ? "muted" : x.isPlaying ? "playing" : "stopped")
            + (x.played.Count > 0 ? ", played " + x.played.Count + ": " + string.Join(",", x.played.TakeLast(5)) : "") + "]",
        ParticleSystem x => x.isPlaying ? " [particles playing]" : "",
        MonoBehaviour x when !x.enabled => " (" + x.GetType().Name + " off)",
        _ => ""
    };

    /// <summary>
    /// An unnamed sprite prints its size instead, for example "8x8".
    /// </summary>
    static string Name(Sprite s) => s.name != "" ? s.name : $"{s.rect.width}x{s.rect.height}";
}
