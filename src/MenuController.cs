using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	public static MenuController instance;

    // Zmienne, które otrzymują referencję do komponentu UI opisującego aktualny rekord.
    public Text score50;
	public Text score80;
	public Text scoreWW;
	public Text score2015;

    private void Awake()
	{
		MakeInstance();
	}

	private void MakeInstance()
	{
        // Sprawdzenie, czy mamy już jedną instancję tego skryptu.
        if (instance == null)
		{
			instance = this;
		}
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

    // Bezpośrednie wejście do Look za pomocą metody
	public void UstawLook()
	{
        // Entry point for a UI button.
        StartCoroutine(Look());
    }

    private IEnumerator Look()
    {
        // Needs Fading on the main camera. The scene loads only after the fade has finished.
        float fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Look");
    }

    // Bezpośrednie wejście do Drive za pomocą metody
    public void UstawDrive()
	{
		StartCoroutine(Drive());
	}

    private IEnumerator Drive()
    {
        float fadeTime = Camera.main.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Drive");
    }

    // Metoda wyświetlająca najlepsze rekordy. Konwertujemy je do tekstu, tak aby wyglądały jak stopery.
    public void Scores()
	{
		// With a record in whole seconds, 125 shows as 02:05. From 6000 seconds up, the minutes
		// take three digits.
		score80.text = string.Format("{0:00}:{1:00}", Global.wynik80 / 60, Global.wynik80 % 60);
		score50.text = string.Format("{0:00}:{1:00}", Global.wynik50 / 60, Global.wynik50 % 60);
		scoreWW.text = string.Format("{0:00}:{1:00}", Global.wynikWW / 60, Global.wynikWW % 60);
		score2015.text = string.Format("{0:00}:{1:00}", Global.wynik2015 / 60, Global.wynik2015 % 60);
	}
}
