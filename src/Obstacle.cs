using UnityEngine;

public class Obstacle : MonoBehaviour
{
	private void Update()
	{
        // Wyłączenie aktywności obiektu gdy spadnie on z planszy
		if (base.transform.position.y < -1f)
		{
			// Deactivated rather than destroyed, so TorSpawner can reuse it from its pool.
			base.gameObject.SetActive(value: false);
		}
	}
}
