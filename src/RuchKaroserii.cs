using UnityEngine;

public class RuchKaroserii : MonoBehaviour
{
	// Ten prosty skrypt pozowla nam na poprawienie pracy zawieszenia samochodu w Drive, dzięki temu chwiejemy się podczas jazdy.
	public Rigidbody rb;

	// Ustawienie się obiektu w take sposób abyśmy wyglądali na przechyłającego się podczas zakrętu
	public void FixedUpdate()
	{
		// Tilts opposite to sideways speed, at half its value: 4 units/s right gives a -2° roll.
		transform.localEulerAngles = new Vector3(0f, 0f, rb.velocity.x * -0.5f);
	}
}
