/*
 * Orbits the object around the target using mouse movement, staying the set distance away and
 * clamping pitch between the limits. SetRotation switches the orbit on or off.
 */
using UnityEngine;

public class MyMouseOrbit : MonoBehaviour
{
	public Transform target;

	private float x;

	private float y;

	public float distance = 10f;

	public int PosY = 3;

	public float xSpeed = 250f;

	public float ySpeed = 120f;

	public float yMinLimit = -20f;

	public float yMaxLimit = 80f;

	private bool rotation = true;

	/// <summary>
	/// Yaw and pitch start from the current orientation, so the first orbit frame does not jump.
	/// </summary>
	private void Start()
	{
		Vector3 eulerAngles = transform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	private void LateUpdate()
	{
		if (target && rotation)
		{
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0f);
			Vector3 position = rotation * new Vector3(0f, 0f, -distance) + target.position;
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	/// <summary>
	/// Wraps an angle past ±360 by one turn and then clamps it. For example, -370 becomes -10,
	/// which is inside the default -20 to 80 range.
	/// </summary>
	private static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

    // Metoda włączająca lub wyłączająca obrót obiektywu.
	public void SetRotation(string opt)
	{
		// Any string other than exactly "yes" disables rotation.
		if (opt == "yes")
		{
			rotation = true;
		}
		else
		{
			rotation = false;
		}
	}
}
