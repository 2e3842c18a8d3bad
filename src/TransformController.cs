/*
 * Moves the car forward at a rising speed and slides it between four lanes chosen by the keyboard
 * axis, buttons or swipes. Update turns input into a lane from 1 to 4 and a target X, and raises
 * vSpeed to a cap that depends on DriveController.instance.komplet. FixedUpdate moves the
 * rigidbody toward that X and forward by vSpeed plus 15 per second, and sets the engine pitch from
 * forward velocity. StartBlinking and CancelBlinking toggle the mesh renderers under siatka.
 */
using UnityEngine;

public class TransformController : MonoBehaviour
{
	public float horizontalDir;

	public float verticalDir;

	public float hSpeed;

	public float vSpeed;

	public GameObject swiatlaTyl;

	public AudioClip pisk;

	public AudioClip jazda;

	public GameObject skidSound;

	public GameObject siatka;

	public GameObject koloPP;

	public GameObject koloPT;

	public GameObject koloLP;

	public GameObject koloLT;

	private Rigidbody rbody;

	private bool gaz;

	private bool hamulec;

	private bool lewo;

	private bool prawo;

	/// <summary>
	/// Lane 3 matches the starting newX of 1.66.
	/// </summary>
	[SerializeField]
	private int lane = 3;

	[SerializeField]
	private AudioSource myAudio;

	[SerializeField]
	private AudioSource audioZdarzenia;

	[SerializeField]
	private AudioClip przeskok;

	private Component[] renderery;

	private Vector3 newPosition;

	private float newX = 1.66f;

	/// <summary>
	/// The switch sets this every frame, and it clears only once the car is within 0.05 of newX. A
	/// new lane step is therefore taken only on a frame after the car reached its lane.
	/// </summary>
	private bool zmianaPasa;

	private void Start()
	{
		rbody = GetComponent<Rigidbody>();
		renderery = siatka.GetComponentsInChildren(typeof(MeshRenderer));
	}

	private void Blink()
	{
		for (int i = 0; i < renderery.Length; i++)
		{
			MeshRenderer meshRenderer = (MeshRenderer)renderery[i];
			meshRenderer.enabled = !meshRenderer.enabled;
		}
	}

	public void StartBlinking()
	{
		// Flips renderer visibility every 0.2 s starting now; CancelBlinking stops this and forces
		// every renderer visible.
		InvokeRepeating("Blink", 0f, 0.2f);
	}

    public void CancelBlinking()
	{
		CancelInvoke("Blink");
		for (int i = 0; i < renderery.Length; i++)
		{
			MeshRenderer meshRenderer = (MeshRenderer)renderery[i];
			meshRenderer.enabled = true;
		}
	}

	private void Update()
	{
		horizontalDir = Input.GetAxisRaw("Horizontal");

		verticalDir = Input.GetAxisRaw("Vertical");

        // Metoda która wywoływana w każdej klatce wpływa na wcześniej obsłużone zmienne, które to wyznaczaja w jakiej linii mamy jechać od 1 do 4.
		if (!zmianaPasa && (lewo || horizontalDir < -0.9f))
		{
			if (lane > 1)
			{
				lane--;
			}

            // Clearing the flag makes one button press or swipe move one lane; a held axis steps
            // again each time the car settles in its lane.
            lewo = false;
		}
		else if (!zmianaPasa && (prawo || horizontalDir > 0.9f))
		{
			if (lane < 4)
			{
				lane++;
			}

            prawo = false;
		}

        // Funkcja przyspieszania - zwiększenie linii ograniczające prędkość maksymalną
		if (!DriveController.instance.komplet)
		{
			// Speed grows by 0.2 per frame to just over 82 normally, or to just over 90 once
			// komplet is true.
			if (vSpeed <= 82f)
			{
				vSpeed += 0.2f;
			}
		}
		else if (vSpeed < 90f)
		{
			vSpeed += 0.2f;
		}

        // Wyznaczenie pozycji X dla wybranej linii
		switch (lane)
		{
		case 1:
			newX = -4.62f;

            zmianaPasa = true;
			break;

		case 2:
			newX = -1.54f;

            zmianaPasa = true;
            break;

		case 3:
			newX = 1.66f;

            zmianaPasa = true;
            break;

		case 4:
			newX = 4.74f;

            zmianaPasa = true;
            break;
		}

		if (Mathf.Abs(transform.position.x - newX) < 0.05f)
		{
			zmianaPasa = false;
		}
	}

	public void FixedUpdate()
	{
		// A Lerp factor of Time.deltaTime * hSpeed eases X toward newX. The forward step adds 15
		// to vSpeed, so the car still advances when vSpeed is zero.
		rbody.MovePosition(new Vector3(Mathf.Lerp(transform.position.x, newX, Time.deltaTime * hSpeed), transform.position.y, transform.position.z + (vSpeed + 15f) * Time.deltaTime));

		// 0.012195122 is 1/82, so pitch reaches 1 at a forward velocity of 82.
		myAudio.pitch = rbody.velocity.z * 0.012195122f;
	}

    // Zmiana stanu
	public void LewoDown()
	{
		lewo = true;
	}

	public void LewoUp()
	{
		lewo = false;
	}

	public void PrawoDown()
	{
		prawo = true;
	}

	public void PrawoUp()
	{
		prawo = false;
	}

	public void SwipeLeft()
	{
        Debug.Log("swipe left");
		lewo = true;
	}

	public void SwipeRight()
	{
        Debug.Log("swipe right");
		prawo = true;
	}

	public void Pan(float angle, float units)
	{
		Debug.Log("pan: " + angle + ", " + units);
	}
}
