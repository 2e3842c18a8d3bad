/*
 * Declares a private obstacle array and empty Start and Update methods.
 */
using UnityEngine;

public class SekcjaToru : MonoBehaviour
{
	private GameObject[] przeszkody;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
