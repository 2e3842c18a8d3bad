/*
 * Spins the object every frame; multiplying rpm by 6 converts revolutions per minute to degrees
 * per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	public float rpmX = 10f;

	public float rpmY;

	public float rpmZ;

	private void Update()
	{
		transform.Rotate(6f * rpmX * Time.deltaTime, 6f * rpmY * Time.deltaTime, 6f * rpmZ * Time.deltaTime);
	}
}
