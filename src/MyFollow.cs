/*
 * Each LateUpdate, places the camera a fixed distance behind the target on Z and at a fixed X,
 * easing only its height toward the target's height plus the offset.
 */
using UnityEngine;

public class MyFollow : MonoBehaviour
{
	public Transform target;
	public float posX = 0f;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 0.5f;

	private void LateUpdate()
	{
		if (target)
		{
			float wantedHeight = target.position.y + height;
			float y = transform.position.y;
			y = Mathf.Lerp(y, wantedHeight, heightDamping * Time.deltaTime);
			Vector3 position = target.position;
			position -= Vector3.forward * distance;
            position.x = posX;
            position.y = y;
			transform.position = position;
		}
	}
}
