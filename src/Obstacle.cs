using UnityEngine;

public class Obstacle : MonoBehaviour
{
	private void Update()
	{
        // Wyłączenie aktywności obiektu gdy spadnie on z planszy
		if (transform.position.y < -1f)
		{
			// Deactivated rather than destroyed, so TorSpawner can reuse it from its pool.
			gameObject.SetActive(false);
		}
	}
}
