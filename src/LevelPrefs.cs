using UnityEngine;

/// <summary>
/// Scene-wide holder of the prefabs and spacing values that TorSpawner reads.
/// </summary>
public class LevelPrefs : MonoBehaviour
{
    // Ten skrypt jest odpowiedzialny za wczytanie prefab-ów obiektów użytych w poziomach.
    public static LevelPrefs instance;

    // Odcinki toru
    public GameObject[] tory;
    // Tablica z przeszkodami, które pojawią się na ścieżce
    public GameObject[] obstacles;
    // Tych prefab-ów obiektów używamy do umieszczenia na planszy
    public GameObject powerUp;

    // Liczba pośrednie wpływające na generowanie obiektów w określony sposób
    public float obstacleSpan;
    /// <summary>
    /// Minimum Z gap TorSpawner keeps between power-ups; obstacleSpan does the same for obstacles.
    /// </summary>
    public float powerUpSpan;
    public int neededPowerUps;

    private void Awake()
	{
		MakeInstance();
	}

	private void MakeInstance()
	{
        // Sprawdzenie, czy mamy już jedną instancję tego skryptu.
        if (instance == null)
		{
			// The first instance becomes the shared one. Any later copy destroys its whole
			// GameObject, so put nothing else on it.
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}
}
