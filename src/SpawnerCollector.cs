/*
 * Keeps this object at X and Y zero and matches the car's Z every frame until StopFollowing ends
 * the tracking.
 */
using UnityEngine;

public class SpawnerCollector : MonoBehaviour
{
	public GameObject car;

	private Vector3 temp;

	private bool sledzenie = true;

	private void Start()
	{
		temp = new Vector3(0f, 0f, 0f);
	}

	private void Update()
	{
		if (sledzenie)
		{
			temp.z = car.transform.position.z;
			transform.position = temp;
		}
	}

	// Zatrzymanie podążania za samochodem.
	public void StopFollowing()
	{
		sledzenie = false;
	}
}
