// The command language of the start: one command a line (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Turns each text line into simulated input on the Host. Execute splits the line into words,
/// echoes it and dispatches on the first word. Its helpers find active GameObjects in Host.Objects,
/// send them NGUI-style messages or touches, and advance Host by a frame so the effects take place
/// before the next command. Tap finds a button by its UIButtonClick target, function and optional
/// argument, while Send reaches an object by its name alone. Screen reports the loaded scenes,
/// visible labels and open pages and popups.
/// </summary>
public static class Commands
{
    // Runs one command line, echoing it; false on `quit`.
    public static bool Execute(string line, TextWriter output)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
        // so "tap  Garage  X" still gives three words.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank or whitespace-only line is skipped without an echo and keeps the input loop
        // running.
        if (w.Length == 0) return true;
        output.WriteLine("> " + line.Trim());
        // Command words match case-sensitively; only the key name of `key` is parsed ignoring
        // case.
        switch (w[0])
        {
            case "quit":
                return false;
            case "run":
                Host.Run(Float(w[1]));
                break;
            case "tap":
                // The optional fourth word narrows the match to a button whose param, or whose
                // GameObject argument's name, equals it.
                Tap(w[1], w[2], w.Length > 3 ? w[3] : null, output);
                break;
            case "press":
            case "release":
                // press and release share the OnPress message, with true only for press, as NGUI's
                // OnPress(bool) expects.
                Send(w[1], "OnPress", w[0] == "press", output);
                break;
            case "click":
                Send(w[1], "OnClick", null, output);
                break;
            case "drag":
                // The next two words are parsed invariantly into the Vector2 the drag handler
                // receives.
                Send(w[1], "OnDrag", new Vector2(Float(w[2]), Float(w[3])), output);
                break;
            case "key":
                // Enum.Parse with ignoreCase true accepts "space" as well as "Space".
                Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Host.Frame();
                break;
            case "background":
            case "foreground":
                Host.ApplicationPause(w[0] == "background");
                Host.Frame();
                break;
            case "network":
                // Any word other than "on" turns reachability off.
                Host.Reachable = w[1] == "on";
                break;
            case "swipe":
                // Any direction word other than "up" swipes down.
                Swipe(w[1] == "up" ? 1 : -1);
                break;
            case "screen":
                output.Write(Screen());
                break;
            default:
                output.WriteLine("unknown command: " + w[0]);
                break;
        }
        return true;
    }

    static float Float(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns the first object with that name that is active in the hierarchy, or null; inactive
    /// objects of the same name are passed over.
    /// </summary>
    static GameObject Active(string name)
    {
        foreach (GameObject go in Host.Objects)
            if (go.name == name && go.activeInHierarchy) return go;
        return null;
    }

    // A tap as NGUI sends it to the active button that calls METHOD on OBJECT (with ARG).
    static void Tap(string target, string method, string arg, TextWriter output)
    {
        // The loop runs over a copy of Host.Objects, so the messages and frames sent from inside
        // it work on a snapshot.
        foreach (GameObject go in new List<GameObject>(Host.Objects))
        {
            if (!go.activeInHierarchy) continue;
            UIButtonClick b = go.GetComponent<UIButtonClick>();
            if (b == null || b._functionName != method || !go.GetComponent<BoxCollider>().enabled) continue;
            // The target is compared by the referenced object's name when one is set, otherwise by
            // the stored target name.
            string targetName = b._target != null ? b._target.name : b._targetName;
            if (targetName != target) continue;
            // For example, `tap Garage SkillUpgrade Booster` matches the skill button whose
            // _GameObjectArg is the object named Booster.
            if (arg != null && b._param != arg && (b._GameObjectArg == null || b._GameObjectArg.name != arg)) continue;
            // Press, one frame, then release and click, followed by a second frame so the click's
            // effects run before the next command.
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            Host.Frame();
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Host.Frame();
            return;
        }
        output.WriteLine("no active button sends " + method + " to " + target + (arg != null ? " " + arg : ""));
    }

    static void Send(string name, string message, object arg, TextWriter output)
    {
        GameObject go = Active(name);
        if (go == null)
        {
            output.WriteLine("no active object " + name);
            return;
        }
        // DontRequireReceiver makes a message to an object without a matching handler do nothing.
        go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        Host.Frame();
    }

    // A one-finger swipe: a touch begins, moves 400 px up (1) or down (-1) and ends over three frames.
    static void Swipe(int dir)
    {
        // From (360, 640), up moves y to 840 and then ends at 1040; down passes 440 and ends at
        // 240.
        Vector2 start = new Vector2(360, 640);
        Host.Touches(new Touch { phase = TouchPhase.Began, position = start });
        Host.Frame();
        Host.Touches(new Touch { phase = TouchPhase.Moved, position = start + new Vector2(0, 200 * dir) });
        Host.Frame();
        Host.Touches(new Touch { phase = TouchPhase.Ended, position = start + new Vector2(0, 400 * dir) });
        Host.Frame();
    }

    static string PathOf(Transform t)
    {
        // Joins names from the root down with slashes, so a label two levels below a root gives
        // "Root/Page/Label".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // The loaded scenes, every active label with text, and the open pages and popups.
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("[scenes] " + string.Join(", ", Host.Scenes));
        List<string> open = new List<string>();
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy) continue;
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                sb.AppendLine(PathOf(go.transform) + ": " + label.text.Replace("\n", "\\n"));
            // "(Clone)" is stripped only for the suffix test; the list keeps the full name.
            string name = go.name.Replace("(Clone)", "");
            if (name.EndsWith("Page") || name.EndsWith("Popup")) open.Add(go.name);
        }
        sb.AppendLine("[open] " + string.Join(", ", open));
        return sb.ToString();
    }
}
