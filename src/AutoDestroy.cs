using UnityEngine;

// autodestrukcja (wylaczenie) obiektu, gdy spadnie ponizej podlogi
public class AutoDestroy : MonoBehaviour
{

  void Update()
  {
    // Deactivated rather than destroyed, so the object stays in the scene and can be enabled
    // again.
    if (transform.position.y < -20)
    {
      gameObject.SetActive(false);
    }
  }
}
