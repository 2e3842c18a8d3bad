/*
 * Resets time scale to normal and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UtilRestart : MonoBehaviour
{
	public void Restart()
	{
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
