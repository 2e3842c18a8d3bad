using UnityEngine;

// obiekty, ktore wejda w kolektor, sa dezaktywowane
public class CarCollector : MonoBehaviour
{

  // we use this for disabling (recycling) collected objects
  void OnTriggerEnter(Collider target)
  {
    // check for an object with "PowerUp" tag
    if (target.tag == "PowerUp" || (target.tag == "Przeszkadzajka" && target.name != "Beczki(Clone)"))
    {
      // disable (recycle) that object
      target.transform.root.gameObject.SetActive(false);
    }
  }
}
