/*
 * Keeps one object across scenes that sets the frame rate to 60, loads the saved level times from
 * PlayerPrefs and holds the static interstitial counter DriveController uses.
 */
using UnityEngine;

// singleton
public class Global : MonoBehaviour
{

  public static Global instance = null;

  public static int wynik80;
  public static int wynik50;
  public static int wynik2015;
  public static int wynikWW;

  public static int interstitialLicznik;

  void Awake()
  {
    MakeInstance();

    Application.targetFrameRate = 60;
  }

  void MakeInstance()
  {
    if (instance == null)
    {
      instance = this;
    }
    else if (instance != this)
    {
      Destroy(gameObject);
    }

    DontDestroyOnLoad(gameObject);
  }

  private void Start()
  {
    // Keys match DriveController's levelName entries; GetInt gives 0 for a level never saved.
    wynik80 = PlayerPrefs.GetInt("80s");
    wynik50 = PlayerPrefs.GetInt("50s");
    wynik2015 = PlayerPrefs.GetInt("2015");
    wynikWW = PlayerPrefs.GetInt("WildWest");
  }

  public static void ZapiszWynik(string level, int wynik)
  {
    PlayerPrefs.SetInt(level, wynik);
    PlayerPrefs.Save();
  }
}
