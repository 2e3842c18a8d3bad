// The start's commands: what the player does, one line each, as the engine would pass it to the
// scripts (keys, touches, UI clicks, the gesture recogniser's swipes) and what stays on screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>Starts the program anew in the named scene.</summary>
    public static void Start(string scene)
    {
        // Builders are registered after the reset and before the load that names one of them; a
        // frame is then stepped so the new scene has run once before any command is read.
        StandIn.Reset();
        Scenes.AddAll();
        SceneManager.LoadScene(scene);
        StandIn.Frame();
    }

    public static void Command(string line)
    {
        // Repeated spaces are dropped, so a blank or all-space line gives no first word and falls
        // to the null case, which does nothing and steps no frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    // Steps one frame per 0.02 of the time given, rounded to even: "wait 1.5"
                    // gives 75 frames and "wait 0.01" gives 0. A zero or negative time steps none,
                    // and the loop stops early once a quit is requested.
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); i > 0 && !StandIn.QuitRequested; i--)
                    {
                        StandIn.Frame();
                    }
                    break;
                case "key":
                    // The key is held for one frame and released in the next. A name that is not a
                    // KeyCode throws ArgumentException, which is reported below.
                    var key = Enum.Parse<KeyCode>(words[1]);
                    StandIn.Key(key, true);
                    StandIn.Frame();
                    StandIn.Key(key, false);
                    StandIn.Frame();
                    break;
                case "click":
                    // Find skips inactive objects, so a button on a hidden panel is reported as
                    // missing; a frame is stepped either way.
                    var button = GameObject.Find(words[1])?.GetComponent<Button>();
                    if (button != null && button.interactable)
                    {
                        button.onClick.Invoke();
                    }
                    else
                    {
                        StandIn.Print("no button to click: " + words[1]);
                    }
                    StandIn.Frame();
                    break;
                case "drag":
                    var delta = new Vector2(Number(words[1]), Number(words[2]));
                    // "drag 30 -10" gives one touch at (570, 950) moving by (30, -10).
                    StandIn.Touch(new Touch { position = new Vector2(540 + delta.x, 960 + delta.y), deltaPosition = delta, phase = TouchPhase.Moved });
                    StandIn.Frame();
                    break;
                case "pinch":
                    // "pinch 40" gives half 20 and gap 120, so the touches sit at x 420 and 660,
                    // having come from 440 and 640; their distance grows from 200 to 240. A
                    // negative amount brings them together.
                    float half = Number(words[1]) / 2, gap = 100 + half;
                    StandIn.Touch(new Touch { position = new Vector2(540 - gap, 960), deltaPosition = new Vector2(-half, 0), phase = TouchPhase.Moved },
                        new Touch { position = new Vector2(540 + gap, 960), deltaPosition = new Vector2(half, 0), phase = TouchPhase.Moved });
                    StandIn.Frame();
                    break;
                case "swipe":
                    // With no active DeLorean, car is null and the call throws
                    // NullReferenceException, which is reported below. Any word but "left" swipes
                    // right.
                    var car = GameObject.Find("DeLorean")?.GetComponent<TransformController>();
                    if (words[1] == "left")
                    {
                        car.SwipeLeft();
                    }
                    else
                    {
                        car.SwipeRight();
                    }
                    StandIn.Frame();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    StandIn.Print("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            StandIn.Print("cannot do: " + line);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        StandIn.Print(string.Format(CultureInfo.InvariantCulture, "time {0:0.00} scene {1}", Time.time, SceneManager.GetActiveScene().name));
        foreach (var g in StandIn.Objects.Where(g => g.activeInHierarchy))
        {
            string path = g.name;
            // Builds the full path by walking up the parents, as in "Canvas/Score80".
            for (var t = g.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            var turn = g.transform.eulerAngles;
            var text = g.GetComponent<Text>();
            var look = g.GetComponent<MeshRenderer>();
            StandIn.Print(path + " " + g.transform.position
                + (turn.magnitude > 0 ? " rot " + turn : "")
                + (text != null ? " \"" + text.text + "\"" : "")
                + (look != null && !look.enabled ? " hidden" : ""));
        }
        foreach (var line in StandIn.Gui)
        {
            StandIn.Print("gui " + line);
        }
    }
}
