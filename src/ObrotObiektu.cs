using UnityEngine;

public class ObrotObiektu : MonoBehaviour
{
	// Obrót DeLoreane w widoku Look
	public float speed = 5f;

	private void Update()
	{
		// Metoda powoduje ciągłe obracanie naszego obiektu w pionie o ustawioną w inspektorze wartość prędkości
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}
