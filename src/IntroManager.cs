using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroManager : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
		StartCoroutine(OpenMenu());
	}

	// Sekwencja logiki: Oczekiwanie 4 sekund i przejście do sceny o nazwie: Menu
	private IEnumerator OpenMenu()
	{
		// The intro stays up for a fixed four seconds; "Menu" must be a scene in the build.
		yield return new WaitForSeconds(4f);
		SceneManager.LoadScene("Menu");
	}

	private void Update()
	{
		// Jeżeli użytkownik naciśnie klawisz ESC, wyłącz aplikację.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
