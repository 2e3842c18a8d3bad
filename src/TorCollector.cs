using UnityEngine;

public class TorCollector : MonoBehaviour
{
	private void OnTriggerEnter(Collider target)
	{
        // Ten skrypt jest odpowiedzialny za dezaktywowanie obiektów torów i przeszkód, aby oszczędzić zasoby urządzenia.
        // Gdy samochód minie teren oraz przeszkody - powinny się deaktywowywać.
		if (target.tag == "Tor" || target.name == "Beczki(Clone)")
		{
			// Deactivates the root, so the whole section goes back to reuse. Barrels match only by
			// this exact clone name.
			target.transform.root.gameObject.SetActive(false);
		}
	}
}
