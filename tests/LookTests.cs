/*
 * Runs the Look and Menu scenes through Play's Start and Do, which type commands into the game and
 * return what it printed. The tests then check those log lines, camera angles and objects found by
 * name. Start clears the captured output, so Printed read just after it holds only what loading
 * the scene printed.
 */
using UnityEngine;
using Xunit;

/// <summary>The showroom: its camera and the car's engine, lights, doors and photo pose.</summary>
public class LookTests : Play
{
    /// <summary>
    /// Looked up on each access, so it finds the camera of whichever scene is loaded at that
    /// moment.
    /// </summary>
    static Transform Camera => GameObject.Find("Main Camera").transform;

    [Fact]
    public void ShowroomTurnsTheCarOrbitsTheCameraAndPicksAnAnimation()
    {
        Start("Look");
        // Joins the startup output with the first second's output, so the analytics and animation
        // lines pass whether they print at load or a little later.
        string opened = Printed + Do("wait 1");
        Assert.Contains("[analytics] wybranyLevel nazwa=Look", opened);
        // Carriage returns are dropped so that the pattern's \n matches either line ending.
        Assert.Matches(@"\[anim\] Kierowca: numer_animacji = [0-3]\n", opened.Replace("\r", ""));
        Assert.InRange(Car.transform.eulerAngles.y, 4.9f, 5.2f);

        // A drag of 100 turns the camera to 50 degrees, which is half a degree per unit dragged.
        Do("drag 100 0");
        Assert.InRange(Camera.eulerAngles.y, 49.9f, 50.1f);
        // After ObrotNie the same drag leaves the camera at 50 degrees, and after ObrotTak
        // dragging turns it again.
        Do("click ObrotNie", "drag 100 0");
        Assert.InRange(Camera.eulerAngles.y, 49.9f, 50.1f);
        Do("click ObrotTak", "drag -100 0");
        // Euler angles are read in the range 0 to 360, so the check expects a turn back to exactly
        // 0; an overshoot would read near 360.
        Assert.InRange(Camera.eulerAngles.y, 0, 0.1f);
    }

    [Fact]
    public void MenuCameraTurnsWithADragAndZoomsWithAPinch()
    {
        Start("Menu");
        var cam = GameObject.Find("Main Camera");
        Do("drag 100 0");
        Assert.NotEqual(0, cam.transform.position.x);
        Do("pinch 100");
        Assert.Equal(10, cam.GetComponent<UnityEngine.Camera>().fieldOfView);
        Do("pinch -20");
        Assert.Equal(20, cam.GetComponent<UnityEngine.Camera>().fieldOfView);
        Do("pinch 100");
        Assert.Equal(6, cam.GetComponent<UnityEngine.Camera>().fieldOfView);
    }

    [Fact]
    public void EngineLightsDoorsAndPhotoPose()
    {
        Start("Look");
        Assert.Contains("[sound] DeLorean: silnik_start", Do("click Silnik"));
        // GameObject.Find returns only active objects, so null here means there is no active Dym
        // yet. The smoke appears with silnik_praca one second after the start sound.
        Assert.Null(GameObject.Find("Dym"));
        Assert.Contains("[sound] DeLorean: silnik_praca", Do("wait 1"));
        Assert.NotNull(GameObject.Find("Dym"));
        Assert.Contains("[sound] DeLorean: stop", Do("click Silnik"));
        Assert.Null(GameObject.Find("Dym"));

        Assert.Contains("[material] lampy_przod (Instance): _EMISSION on", Do("click Swiatla"));
        Assert.Contains("[material] lampy_przod (Instance): _EMISSION off", Do("click Swiatla"));

        // Sending the three clicks in one Do keeps their output in order: the left door opens with
        // its sound, then the right door opens, then the left door closes.
        string doors = Do("click LeweDrzwi", "click PraweDrzwi", "click LeweDrzwi");
        Assert.Contains("[anim] DrzwiLewe: otwarte = True\n[sound] DrzwiLewe: drzwi", doors.Replace("\r", ""));
        Assert.Contains("[anim] DrzwiPrawe: otwarte = True", doors);
        Assert.Contains("[anim] DrzwiLewe: otwarte = False", doors);

        Assert.Contains("[sound] DeLorean: migawka", Do("click Zrzut"));
        // GameGUI disappears right after Zrzut and is back within half a second.
        Assert.Null(GameObject.Find("GameGUI"));
        Do("wait 0.5");
        Assert.NotNull(GameObject.Find("GameGUI"));
    }

    [Fact]
    public void LookLeadsBackToTheMenuOrOnToADrive()
    {
        Start("Look");
        Assert.Contains("[scene] Menu", Do("click GoMenu", "wait 0.9"));
        Start("Look");
        Assert.Contains("[scene] Drive", Do("click GoDrive", "wait 0.9"));
    }
}
