using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does, in a temporary working folder, and types commands.</summary>
public abstract class Play : IDisposable
{
    static readonly float[] Lanes = { -4.62f, -1.54f, 1.66f, 4.74f };
    readonly StringWriter output = new StringWriter();
    readonly string home = Environment.CurrentDirectory, folder = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Environment.CurrentDirectory = folder;
        StandIn.Out = output;
    }

    public void Dispose()
    {
        StandIn.Out = Console.Out;
        Environment.CurrentDirectory = home;
        Directory.Delete(folder, true);
    }

    protected string Printed => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Car => GameObject.Find("DeLorean");
    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected string Start(string scene)
    {
        output.GetStringBuilder().Clear();
        Game.Start(scene);
        return Printed;
    }

    /// <summary>Types the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands)
        {
            Game.Command(command);
        }
        return Printed.Substring(from);
    }

    /// <summary>
    /// Plays the drive as a player reading the screen would: heads for the lane of the nearest goal
    /// ahead, one lane at a time, and leaves or keeps out of lanes with anything else close ahead.
    /// </summary>
    protected void Steer(Func<GameObject, bool> goal, Func<GameObject, bool> avoid, Func<bool> done, float seconds = 30)
    {
        for (float t = 0; t < seconds && !done() && Time.timeScale > 0 && Car != null; t += 0.04f)
        {
            var p = Car.transform.position;
            float speed = Car.GetComponent<TransformController>().vSpeed + 15;
            float Closing(GameObject g) => speed / Math.Max(speed - (g.GetComponent<Rigidbody>()?.velocity.z ?? 0), 1);
            int lane = Lane(p.x);
            var ahead = StandIn.Objects.Where(g => g.activeInHierarchy && g.transform.parent == null && g.transform.position.z > p.z - 5).ToList();
            float Free(int l) => l < 0 || l > 3 ? -1 : ahead.Where(g => avoid(g) && !goal(g) && Lane(g.transform.position.x) == l)
                .Select(g => (g.transform.position.z - p.z) * Closing(g)).DefaultIfEmpty(1000).Min();
            int target = ahead.Where(goal).OrderBy(g => g.transform.position.z).Select(g => Lane(g.transform.position.x)).DefaultIfEmpty(lane).First();
            int step = Free(lane) < 80 ? (Free(lane - 1) > Free(lane + 1) ? -1 : 1) : Math.Sign(target - lane);
            bool move = step != 0 && Free(lane + step) > Math.Max(40, Free(lane)) && Math.Abs(p.x - Lanes[lane]) < 0.05f;
            Do(move ? (step < 0 ? "key LeftArrow" : "key RightArrow") : "wait 0.04");
        }
    }

    /// <summary>Plays the era up to three times, as a player who crashed would start again, until done.</summary>
    protected void Race(string scene, Func<GameObject, bool> goal, Func<GameObject, bool> avoid, Func<bool> done)
    {
        for (int i = 0; i == 0 || (i < 3 && !done()); i++)
        {
            Start(scene);
            Steer(goal, avoid, done);
        }
    }

    static int Lane(float x) => Enumerable.Range(0, 4).OrderBy(i => Math.Abs(Lanes[i] - x)).First();
}
