// The player's commands: taps, clicks, drags, typing, the AR and QR camera, waiting and `show`.
// After each command the frame loop runs until the tweens have ended.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Runs one text command at a time against the hosted scene. Do splits the line into words and
/// switches on the first one. It finds its target among Host.Objects by name or by path, then
/// either fakes Input for whole frames or calls the target's event handlers through Host.Run.
/// Settle then steps frames for at most 1000 steps, and Load uses the same stepping after a scene
/// loads. Show reads back the visible text.
/// </summary>
public static class Game
{
    /// <summary>Loads a scene through its builder at once, as tests do to begin behind the check.</summary>
    public static void Load(string scene)
    {
        Scenes.Register();
        Host.LoadScene(scene);
        Settle();
    }

    public static string Do(string line)
    {
        // Splitting on single spaces keeps empty words. "type Field  hi" gives rest " hi", so rest
        // holds everything after the second word.
        string[] w = line.Trim().Split(' ');
        string rest = string.Join(" ", w.Skip(2));
        switch (w[0])
        {
            case "click":
                PointerEventData e = new PointerEventData();
                // The same empty event goes to every click handler on the first matching object.
                foreach (IPointerClickHandler h in Find<IPointerClickHandler>(w[1]).GetComponents<IPointerClickHandler>()) Host.Run(() => h.OnPointerClick(e));
                break;
            case "type": Find<InputField>(w[1]).GetComponent<InputField>().text = rest; break;
            case "pick": Find<Dropdown>(w[1]).GetComponent<Dropdown>().value = int.Parse(w[2]); break;
            case "drag": Drag(w[1], Number(w[2]), Number(w[3])); break;
            case "tap": Tap(new Vector2(Number(w[1]), Number(w[2]))); break;
            case "scan":
            case "lose":
                // Targets match by tracker name or object name, and inactive objects count too.
                TrackableBehaviour t = Host.Objects.SelectMany(o => o.GetComponents<TrackableBehaviour>()).FirstOrDefault(b => b.TrackableName == w[1] || b.name == w[1]);
                if (t == null) throw new ArgumentException("no target " + w[1]);
                t.SetStatus(w[0] == "scan" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NO_POSE);
                break;
            // A QR code's text is everything after "qr", so it may contain spaces.
            case "qr": Find<QRCodeDecodeController>("QRCamera").GetComponent<QRCodeDecodeController>().Read(string.Join(" ", w.Skip(1))); break;
            case "wait":
                // The end time is fixed before stepping begins. The 1e-6 slack stops rounding from
                // costing one extra frame.
                for (double end = Host.time + Number(w[1]); Host.time < end - 1e-6;) Host.Step();
                break;
            case "show": return Show();
            // Quit and the help text return before Settle, so no frame runs.
            case "quit": Host.quit = true; return "";
            default: return "commands: click NAME, type NAME TEXT, pick NAME INDEX, drag NAME X Y, tap X Y, scan TARGET, lose TARGET, qr TEXT, wait SECONDS, show, quit\n";
        }
        Settle();
        return "";
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Settle()
    {
        int n = 0;
        // At least one frame always runs. The count stops a host that never settles.
        do Host.Step(); while (Host.Busy && ++n < 1000);
    }

    /// <summary>The first active object at NAME (a name, or a path ending in it) that has a T.</summary>
    static GameObject Find<T>(string path)
    {
        GameObject go = Host.Objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<T>() != null && At(o.transform, path));
        if (go == null) throw new ArgumentException("nothing active at " + path);
        return go;
    }

    static bool At(Transform t, string path)
    {
        // Names are compared from the end of the path upward. "Panel/Ok" matches an object Ok
        // whose parent is Panel, whatever lies above Panel.
        foreach (string name in path.Split('/').Reverse())
        {
            if (t == null || t.name != name) return false;
            t = t.parent;
        }
        return true;
    }

    static void Tap(Vector2 p)
    {
        // A tap takes two frames: a press frame, then a release frame. Input is cleared after each
        // so no state carries over.
        Input.mousePosition = p;
        Input.mouseButtonDown = true;
        Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Began } };
        Host.Step();
        Input.Clear();
        Input.fire1Up = true;
        Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Ended } };
        Host.Step();
        Input.Clear();
    }

    /// <summary>Begin, drag and end handlers run with one touch ending at the drop point; one frame runs.</summary>
    public static void Drag(string name, float x, float y)
    {
        GameObject go = Find<IDragHandler>(name);
        PointerEventData e = new PointerEventData { position = new Vector2(x, y) };
        Input.mousePosition = e.position;
        // The touch ends at the drop point because TrashLabelItem's end handler casts its ray from
        // GetTouch(0). Its drag handler reads mousePosition.
        Input.touches = new[] { new Touch { position = e.position, phase = TouchPhase.Ended } };
        foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) Host.Run(() => h.OnBeginDrag(e));
        foreach (IDragHandler h in go.GetComponents<IDragHandler>()) Host.Run(() => h.OnDrag(e));
        foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) Host.Run(() => h.OnEndDrag(e));
        Host.Step();
        Input.Clear();
    }

    /// <summary>The scene's name and every text on an active object that no zero scale hides.</summary>
    static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + Host.sceneName + "\n");
        // Objects shrunk to zero scale, as Build.Hide does, count as hidden even while active.
        foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy && Scaled(o.transform)))
            foreach (string text in o.GetComponents<Text>().Select(t => t.text).Concat(o.GetComponents<TextMesh>().Select(t => t.text)))
                if (!string.IsNullOrEmpty(text)) sb.Append(o.name + ": " + text.Replace("\n", " ") + "\n");
        return sb.ToString();
    }

    /// <summary>
    /// The check walks up the parent chain. A zero x or y anywhere on the way hides the object, and
    /// a null parent ends the walk as visible.
    /// </summary>
    static bool Scaled(Transform t) { return t == null || (t.localScale.x != 0 && t.localScale.y != 0 && Scaled(t.parent)); }
}
