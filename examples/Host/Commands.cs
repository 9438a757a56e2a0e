// The host's typed commands: run game time, click and press keys as the player, send the platform's
// messages, change focus, and show the screen and the speakers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Arguments are positional and not checked, so a command such as wait or click with no second word
/// fails on words[1] with an IndexOutOfRangeException.
/// </summary>
public static class Commands
{
    /// <summary>Registers the prefabs and scenes and loads FlashScene, as Unity starts the game.</summary>
    public static void StartGame()
    {
        // Both registrations come before LoadLevel so that the scene builders and every Resources
        // lookup find their entries; one frame is then run on the loaded scene.
        Prefabs.Register();
        Scenes.Register();
        Application.LoadLevel("FlashScene");
        EngineLoop.Frame();
    }

    /// <summary>Carries out one command line; false once the game has quit.</summary>
    public static bool Execute(string _line, TextWriter _output)
    {
        // Splitting into at most four words leaves the rest of the line in the fourth, spaces
        // included, so "send Obj Method two words" passes "two words" as one argument; runs of
        // spaces count as one separator.
        string[] words = _line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            // A blank or all-space line leaves words empty and does nothing.
            case "":
                break;
            case "wait":
                // The seconds parse with the invariant culture, so "0.5" reads the same under any
                // locale; time adds each frame's Time.deltaTime, so wait 1.5 at 0.5 per frame runs
                // three frames, a zero or negative wait runs none, and a quit ends the loop early.
                for (float time = 0, end = float.Parse(words[1], CultureInfo.InvariantCulture); time < end && !EngineLoop.pIsQuit; time += Time.deltaTime)
                {
                    EngineLoop.Frame();
                }
                break;
            case "click":
                Click(words[1], _output);
                break;
            case "key":
                // The name must match a KeyCode member exactly, for example Escape; pKeyDown is
                // set before the single frame so that frame sees the press.
                Input.pKeyDown = Enum.Parse<KeyCode>(words[1]);
                EngineLoop.Frame();
                break;
            case "send":
                // The optional fourth word goes as the message argument, null when absent.
                GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "focus":
                // bool.Parse accepts true or false in any letter case.
                EngineLoop.SendToAll("OnApplicationFocus", bool.Parse(words[1]));
                break;
            case "show":
                Show(words.Length > 1 ? words[1] : null, _output);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                _output.WriteLine("unknown command: " + _line);
                break;
        }
        // Read after the command, so quit, or a wait, click or key during which the game quits,
        // returns false.
        return !EngineLoop.pIsQuit;
    }

    /// <summary>A mouse press and release at the centre of the UI object at that path.</summary>
    private static void Click(string _path, TextWriter _output)
    {
        GameObject obj = GameObject.Find(_path);
        if (obj == null)
        {
            _output.WriteLine("click " + _path + " -> not found");
            return;
        }
        // With a null camera the object's world x and y are taken as the screen point itself.
        Vector2 point = RectTransformUtility.WorldToScreenPoint(null, obj.transform.position);
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = point;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        // The first RaycastAll result is the topmost hit, so this shows whether something covers
        // the target; the press is sent whatever was hit.
        _output.WriteLine("click " + _path + " -> " + (results.Count > 0 ? PathOf(results[0].gameObject.transform) : "nothing"));
        // Press and release go in two separate frames, both at the same point.
        Input.mousePosition = point;
        Input.pMouseDown = true;
        EngineLoop.Frame();
        Input.mousePosition = point;
        Input.pMouseUp = true;
        EngineLoop.Frame();
    }

    public static string PathOf(Transform _transform)
    {
        // Joins names from the root down with slashes, e.g. UIManage/MainPanel/Top/BtnSetting, the
        // form GameObject.Find takes as a path.
        return _transform.parent == null ? _transform.name : PathOf(_transform.parent) + "/" + _transform.name;
    }

    private static void Show(string _path, TextWriter _output)
    {
        if (_path != null)
        {
            GameObject obj = GameObject.Find(_path);
            // A path that finds nothing prints no lines.
            foreach (GameObject item in obj == null ? new List<GameObject>() : EngineLoop.LiveObjects(obj))
            {
                Text text = item.GetComponent<Text>();
                _output.WriteLine(PathOf(item.transform) + (text == null ? "" : ": " + text.text));
            }
            return;
        }
        List<GameObject> objects = EngineLoop.LiveObjects();
        List<string> panels = new List<string>();
        List<string> playing = new List<string>();
        foreach (GameObject item in objects)
        {
            // Only UIBase objects that are direct children of the UI root count as panels, which
            // is where UIManage.GetPanel places them; this reads UIManage.Instance, so it needs
            // MainScene's UIManage to exist.
            if (item.GetComponent<UIBase>() != null && item.transform.parent == UIManage.Instance.transform)
            {
                panels.Add(item.name);
            }
            foreach (AudioSource source in item.GetComponents<AudioSource>())
            {
                if (source.isPlaying)
                {
                    // Muted sources still play, so they are listed with a marker rather than left
                    // out.
                    playing.Add(source.clip.name + (source.mute ? " (muted)" : ""));
                }
            }
        }
        _output.WriteLine("panels: " + string.Join(", ", panels));
        _output.WriteLine("playing: " + string.Join(", ", playing));
        // A second pass over the same list prints every Text after both summary lines.
        foreach (GameObject item in objects)
        {
            Text text = item.GetComponent<Text>();
            if (text != null)
            {
                _output.WriteLine(PathOf(item.transform) + ": " + text.text);
            }
        }
    }
}
