using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The drive itself: the car, the endless track and its pools, traffic, restarts and ads.</summary>
public class DriveTests : Play
{
    static bool Anything(GameObject g) => g.tag == "Przeszkadzajka" || g.tag == "PowerUp";
    static GameObject Pooled(string name) => StandIn.Objects.First(g => g.name == name);

    [Fact]
    public void CarSpeedsUpChangesLanesLeansAndIsFollowed()
    {
        Start("Drive");
        Do("key LeftArrow", "wait 0.1");
        Assert.InRange(GameObject.Find("Karoseria").transform.eulerAngles.z, 1, 90);
        Do("wait 0.3");
        Assert.Equal(-1.54f, Car.transform.position.x, 0.05f);
        Do("click Prawo", "wait 0.4");
        Assert.Equal(1.66f, Car.transform.position.x, 0.05f);
        Do("swipe right", "wait 0.4");
        Assert.Equal(4.74f, Car.transform.position.x, 0.05f);

        Do("wait 0.3");
        Assert.InRange(int.Parse(Text("SpeedLabel")), 14, 17);
        Assert.Equal("00:01", Text("TimeLabel"));
        float z = Car.transform.position.z;
        Assert.Equal(z, GameObject.Find("SpawnerCollector").transform.position.z);
        Assert.Equal(z - 10, GameObject.Find("Main Camera").transform.position.z, 0.01f);
    }

    [Fact]
    public void LanesStayBetweenTheOuterTwo()
    {
        Start("Drive");
        Do("key LeftArrow", "wait 0.4", "key LeftArrow", "wait 0.4", "key LeftArrow", "wait 0.4");
        Assert.Equal(-4.62f, Car.transform.position.x, 0.05f);
        Do("key LeftArrow", "wait 0.4");
        Assert.Equal(-4.62f, Car.transform.position.x, 0.05f);

        Start("Drive");
        Do("swipe right", "wait 0.4", "swipe right", "wait 0.4");
        Assert.Equal(4.74f, Car.transform.position.x, 0.05f);
    }

    [Fact]
    public void TrackGoesOnAndPassedThingsArePutAway()
    {
        Start("Drive");
        Do("wait 2.5");
        var track = StandIn.Objects.Where(g => g.tag == "Tor" && g.activeInHierarchy).Select(g => g.transform.position.z).ToList();
        Assert.DoesNotContain(20f, track);
        Assert.Contains(220f, track);
        var placed = StandIn.Objects.Where(g => g.activeInHierarchy && g.transform.parent == null && Anything(g)).ToList();
        Assert.Contains(placed, g => g.tag == "Przeszkadzajka");
        Assert.Contains(placed, g => g.tag == "PowerUp");
        Assert.All(placed, g => Assert.Contains(g.transform.position.x, new[] { -4.62f, -1.54f, 1.66f, 4.74f }));

        Race("Drive", g => false, Anything, () => Car.transform.position.z > 300);
        float behind = Car.transform.position.z - 62;
        Assert.DoesNotContain(StandIn.Objects, g => g.activeInHierarchy && (Anything(g) || g.tag == "Tor") && g.transform.position.z < behind - 25);
    }

    [Fact]
    public void FallenObstaclesArePutAway()
    {
        Start("Drive");
        Do("wait 0.1");
        var rock = Pooled("Kamien(Clone)");
        rock.SetActive(true);
        rock.transform.position = new Vector3(0, -2, 1000);
        var barrels = Pooled("Beczki(Clone)");
        barrels.SetActive(true);
        barrels.transform.position = new Vector3(0, -21, 1000);
        Do("wait 0.02");
        Assert.False(rock.activeInHierarchy);
        Assert.True(barrels.activeInHierarchy);
        Assert.False(barrels.transform.GetChild(0).gameObject.activeInHierarchy);
    }

    [Fact]
    public void TrafficDrivesAndBrakesForAnythingButBarrels()
    {
        Start("Drive");
        Do("wait 0.1");
        var traffic = Pooled("Garbus(Clone)").GetComponent<VW>();
        traffic.gameObject.SetActive(true);
        traffic.transform.position = new Vector3(1.66f, 0.75f, 1000);
        Do("wait 0.5");
        Assert.InRange(traffic.transform.position.z, 1009, 1036);
        Assert.Equal(1.66f, traffic.transform.position.x);

        var barrels = Pooled("Beczki(Clone)");
        barrels.SetActive(true);
        barrels.transform.position = traffic.transform.position + new Vector3(0, 0, 5);
        Do("wait 0.04");
        Assert.True(traffic.forwardForce > 0);
        barrels.SetActive(false);
        var rock = Pooled("Kamien(Clone)");
        rock.SetActive(true);
        rock.transform.position = traffic.transform.position + new Vector3(0, 0, 5);
        Do("wait 0.02");
        Assert.InRange(traffic.forwardForce, -12, -6);
    }

    [Fact]
    public void RestartFadesToTheFirstEraWithAnInterstitialEveryThirdTime()
    {
        Global.interstitialLicznik = 0;
        Start("Drive_50");
        string first = Do("click Restart", "wait 0.9");
        Assert.Contains("[scene] Drive\n", first.Replace("\r", ""));
        Assert.DoesNotContain("interstitial", first);
        Assert.DoesNotContain("interstitial", Do("click Restart", "wait 0.9"));
        Assert.Contains("[ad] interstitial", Do("click Restart", "wait 0.9"));
        string fourth = Do("click Restart", "wait 0.9");
        Assert.DoesNotContain("interstitial", fourth);
        Assert.Single(Regex.Matches(fourth, "HandleRewardBasedVideoLoaded"));
    }

    [Fact]
    public void AfterACrashTheEraRestartsAndMenuAndEscapeLeave()
    {
        bool crashed() => Time.timeScale == 0;
        bool deadly(GameObject g) => g.tag == "Przeszkadzajka" && g.name != "Beczki(Clone)";
        Race("Drive_WW", deadly, g => g.tag == "PowerUp", crashed);
        Assert.Contains("[scene] Drive_WW", Do("click RestartEry"));
        Do("wait 0.5");
        Assert.True(Car.transform.position.z > 5);

        Race("Drive", deadly, g => g.tag == "PowerUp", crashed);
        Assert.Contains("[scene] Menu", Do("click Menu", "wait 0.9"));

        Race("Drive", deadly, g => g.tag == "PowerUp", crashed);
        Assert.Contains("[scene] Menu", Do("key Escape"));
        Assert.Contains("[scene] Look", Do("click LookButton", "wait 0.9"));
    }

    [Fact]
    public void BannerShowsAndTheFullScreenVideoOnRequest()
    {
        Start("Drive");
        Assert.Contains("[ad] banner banner shown", Do("wait 0.02"));
        Assert.Contains("[ad] video shown", Do("click Reklama"));
    }
}
