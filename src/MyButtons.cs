/*
 * Gives each car variant its own method, which asks the shared SceneFader instance to load that
 * variant's Drive scene by name.
 */
using UnityEngine;

public class MyButtons : MonoBehaviour
{
    public void Drive80()
    {
        SceneFader.instance.LoadLevel("Drive");
    }

    public void Drive50()
    {
        SceneFader.instance.LoadLevel("Drive_50");
    }

    public void DriveWW()
    {
        SceneFader.instance.LoadLevel("Drive_WW");
    }

    public void Drive2015()
    {
        SceneFader.instance.LoadLevel("Drive_2015");
    }
}
