/*
 * Plays the Drive eras through Play's Race and Steer. These start the scene and steer lane by lane
 * toward objects the goal predicate picks, keep clear of those the avoid predicate picks, and play
 * at most three runs until the done predicate holds. The predicates below sort spawned objects by
 * tag and name. A crash shows as Time.timeScale dropping to 0, which also stops Steer. Some tests
 * skip the driving: they turn off collisions between layers 10 and 11, then set the car's speed
 * and call AddPowerUp directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Power-ups, deaths, the rewarded continue and the finish of an era.</summary>
public class RaceTests : Play
{
    static bool PowerUp(GameObject g) => g.tag == "PowerUp";
    /// <summary>
    /// Beczki(Clone) is left out because hitting barrels only plays a sound, as BarrelsOnlySound
    /// checks.
    /// </summary>
    static bool Deadly(GameObject g) => g.tag == "Przeszkadzajka" && g.name != "Beczki(Clone)";
    static bool Obstacle(GameObject g) => g.tag == "Przeszkadzajka";
    /// <summary>
    /// Used as the avoid set, it keeps the driver off everything but its goal, because Steer never
    /// counts goal objects as blocking a lane.
    /// </summary>
    static bool Anything(GameObject g) => Obstacle(g) || PowerUp(g);
    /// <summary>
    /// Game over freezes time, so a time scale of zero marks a crash and also ends Steer's loop.
    /// </summary>
    static bool Crashed() => Time.timeScale == 0;

    [Fact]
    public void PowerUpsArePickedUpAndCounted()
    {
        Race("Drive", PowerUp, Obstacle, () => Printed.Contains("[sound] DeLorean: powerup"));

        Assert.Equal("1/3", Text("PowerLabel"));
        Assert.Contains("[sound] DeLorean: powerup", Printed);
    }

    [Fact]
    public void PowerUpsCountToTheNeededNumberAndTheSpeedCapRises()
    {
        Start("Drive");
        Do("wait 0.5");
        Physics.IgnoreLayerCollision(10, 11, true);
        var steering = Car.GetComponent<TransformController>();
        steering.vSpeed = 82f;
        Do("wait 1");
        // A second later the speed is still within 0.21 of 82. After the power-ups it settles
        // within 0.21 of 90, so the cap has risen.
        Assert.InRange(steering.vSpeed, 82f, 82.21f);

        // Four calls still read 3/3 because the count stops at the needed number.
        for (int i = 0; i < 4; i++)
        {
            DriveController.instance.AddPowerUp();
        }
        Assert.Equal("3/3", Text("PowerLabel"));
        Do("wait 1");
        Assert.InRange(steering.vSpeed, 90f, 90.21f);
    }

    [Fact]
    public void HittingAnObstacleEndsTheRun()
    {
        Race("Drive", Deadly, PowerUp, Crashed);

        Assert.Contains("[sound] DeLorean: crash", Printed);
        Assert.Contains("[anim] GameOverPanel: dol", Printed);
        Assert.Equal(0, Time.timeScale);
        string frozen = Text("TimeLabel");
        Do("wait 1");
        // With time frozen, the clock label does not advance.
        Assert.Equal(frozen, Text("TimeLabel"));
    }

    [Fact]
    public void BarrelsOnlySound()
    {
        Race("Drive", g => g.name == "Beczki(Clone)", Anything, () => Printed.Contains("[sound] DeLorean: beczka"));

        Assert.Contains("[sound] DeLorean: beczka", Printed);
        Assert.DoesNotContain("GameOverPanel: dol", Printed);
    }

    [Fact]
    public void FallingLeavingBackwardsAndTurningRoundEndTheRun()
    {
        // Each move puts the car where the game ends the run: below the road, behind the start, or
        // facing backwards. x 1.66 is the third lane's centre in Play's Lanes. Each death prints a
        // DEAD line naming its check within 0.1 seconds.
        foreach (var (move, line) in new (System.Action<Transform>, string)[]
        {
            (t => t.position = new Vector3(1.66f, -2, t.position.z), "DEAD: position.y"),
            (t => t.position = new Vector3(1.66f, 0.75f, -20), "DEAD: position.z"),
            (t => t.eulerAngles = new Vector3(0, 180, 0), "DEAD: localEulerAngles"),
        })
        {
            Start("Drive");
            Do("wait 0.5");
            move(Car.transform);
            Assert.Contains(line, Do("wait 0.1"));
            Assert.Equal(0, Time.timeScale);
        }
    }

    [Fact]
    public void ContinueResumesWithBlinkingAndASecondDeathRemovesTheButton()
    {
        Race("Drive", Deadly, PowerUp, Crashed);
        string resumed = Do("click ContinueButton");

        Assert.Contains("[ad] rewardedVideo shown", resumed);
        Assert.Contains("Continue() end", resumed);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains(" hidden", Do("wait 0.1", "show"));
        Car.transform.position = new Vector3(1.66f, -2, Car.transform.position.z);
        // While the car blinks after Continue, a fall below the road does not end the run.
        Assert.DoesNotContain("GameOverPanel", Do("wait 1"));

        Car.transform.position = new Vector3(1.66f, 0.75f, Car.transform.position.z);
        // Steering clear of everything for 4.1 seconds outlasts the blinking. The next crash then
        // removes ContinueButton, so a second death offers no continue.
        Steer(g => false, Anything, () => false, 4.1f);
        Assert.DoesNotContain(" hidden", Do("show"));
        Steer(Deadly, PowerUp, Crashed);
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("ContinueButton"));
    }

    [Fact]
    public void AllPowerUpsAndOver88FinishTheEraAndSaveTheTime()
    {
        Race("Drive", PowerUp, Obstacle, () => Printed.Contains("[particles] TrailLewy"));

        Assert.NotNull(GameObject.Find("Blyskawice"));
        Assert.Contains("[particles] TrailLewy: 400", Printed);
        Assert.Contains("[sound] Main Camera: grzmot", Printed);
        // The finish time is saved under the era's key, which is 80s for Drive.
        Assert.Matches(@"80s=\d+", File.ReadAllText("PlayerPrefs.txt"));
        Do("wait 0.4");
        Assert.Null(Car);
        Assert.Contains("[scene] Drive_50", Do("wait 6"));
        Assert.Equal("50s", Text("StartPanelText"));
    }

    [Fact]
    public void AfterTheLastEraComesTheFirst()
    {
        Start("Drive_2015");
        Do("wait 0.5");
        Physics.IgnoreLayerCollision(10, 11, true);
        for (int i = 0; i < 3; i++)
        {
            DriveController.instance.AddPowerUp();
        }
        Car.GetComponent<TransformController>().vSpeed = 89f;
        // The \n stops Drive_50 and the other era scenes from matching. A speed of 89 is over the
        // 88 needed to finish.
        Assert.Contains("[scene] Drive\n", Do("wait 7").Replace("\r", ""));
    }
}
