/*
 * Sends an analytics event recording that the Look scene was entered. Two public methods each fade
 * the main camera out and then load the Menu or the Drive scene once that fade is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class LookController : MonoBehaviour
{
	public static LookController instance;

	private void Awake()
	{
		MakeInstance();
	}

	/// <summary>
	/// Keeps the first instance as the static reference; later instances are left alive but are not
	/// registered.
	/// </summary>
	private void MakeInstance()
	{
        // Sprawdzenie, czy mamy już jedną instancję tego skryptu.
        if (instance == null)
		{
			instance = this;
		}
	}

	private void Start()
	{
		// Event generujący po wejściu do sceny raport dotyczący jej otwarcia, w celu statystyk w Analytics.
		string eventName = "wybranyLevel";
		Dictionary<string, object> eventValues = new Dictionary<string, object>();
		eventValues.Add("nazwa", "Look");
		Analytics.CustomEvent(eventName, eventValues);
	}

    public void GoMenu()
    {
        StartCoroutine(Menu());
    }

    private IEnumerator Menu()
    {
        // Needs a Fading component on the main camera; the scene loads only after the duration
        // returned by BeginFade(1) has passed.
        float fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Menu");
    }

    public void GoDrive()
    {
        StartCoroutine(Drive());
    }

    private IEnumerator Drive()
    {
        float fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Drive");
    }
}
