/*
 * Keeps the first SceneFader woken as the shared instance, and later ones leave it in place.
 * LoadLevel fades the main camera's Fading toward 1, waits the seconds BeginFade returns, then
 * loads the named scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneFader : MonoBehaviour
{
    public static SceneFader instance;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void LoadLevel(string level)
    {
        StartCoroutine(FadeAndLoad(level));
    }

    private IEnumerator FadeAndLoad(string level)
    {
        float fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(level);
    }
}
