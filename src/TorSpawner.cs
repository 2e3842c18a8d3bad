/*
 * Recycles track pieces and places pooled obstacles and power-ups ahead of the car as this object
 * moves. Start takes the prefabs from the LevelPrefs singleton, builds inactive pools, records the
 * farthest track Z and finds the car's TransformController. FixedUpdate drops an obstacle into a
 * random lane each time this object passes obstacleSpan beyond the last one, and sometimes adds a
 * power-up after powerUpSpan. OnTriggerEnter moves a random inactive track piece in front of the
 * farthest one when that piece is reached.
 */
using UnityEngine;

public class TorSpawner : MonoBehaviour
{
	public GameObject carObject;

	/// <summary>
	/// A fixed pool of 30 reused by switching objects on and off; if every one is active, no
	/// obstacle is placed.
	/// </summary>
	private GameObject[] obstaclePool = new GameObject[30];

	private GameObject[] powerUps = new GameObject[5];

	/// <summary>
	/// A scratch list of inactive track pieces, rebuilt on each trigger. It has 10 slots, so
	/// lp.tory must not hold more than 10 inactive pieces.
	/// </summary>
	private GameObject[] avaiableTracks = new GameObject[10];

	private int avaiableIndex;

	private GameObject tor;

    // Ostatnie pozycje terenu i przeszkód (Z) dzięki czemu możemy wiedzieć gdzie dokładnie należy generować elementy toru.
    // Po minięciu terenu/przeszkód mamy je deaktywowywać i je powtórnie używać podczas jazdy.
	private float lastZ;

	private float lastObstacleZ = 10f;

	private float lastPowerUpZ = 30f;

    // Prefaby obiektów wchodzących w planszę.
	private LevelPrefs lp;

	[SerializeField]
	private readonly Color[] colors;

	private int speed;

	private TransformController car;

	private void Start()
	{
        // Inicjalizacja i referencja na element w scenie z prefabami
		lp = LevelPrefs.instance;
        // Wpuszczenie do precomputeowanej tablicy które będa używane - deaktywowane
        PreparePool();
        // Ustalenie pozycji Z ostatniego odcinka toru
        GetTracksAndSetLastZ();
        // Referencja na logikę jazdy samochodu
        car = GameObject.Find("DeLorean").GetComponent<TransformController>();
    }

    // Logika odpowiedzialna za rozmieszczanie przeszkód i power-upów na ścieżce
	private void FixedUpdate()
	{
		// The car's speed, truncated; obstacles spawn only while it is above zero.
		speed = (int)car.vSpeed;

		if (transform.position.z > lastObstacleZ + lp.obstacleSpan)
		{
			Vector3 position = transform.position;

			int nearObstacles = 0;

			for (int i = 0; i < obstaclePool.Length; i++)
			{
				// Counts active obstacles within 4 units along Z of this object, so a new one is
				// never stacked on top of them.
				if (obstaclePool[i].activeInHierarchy && obstaclePool[i].transform.position.z + 4f > transform.position.z && obstaclePool[i].transform.position.z - 4f < transform.position.z)
				{
					nearObstacles++;
				}
			}

            // Miejsce na generacje przeszkody toru i umieszczanie ich na terenie
			if (nearObstacles == 0 && speed > 0)
			{
				for (int j = 0; j < obstaclePool.Length; j++)
				{
					if (obstaclePool[j].activeInHierarchy)
					{
						continue;
					}

                    obstaclePool[j].SetActive(true);
                    // Random.Range with ints excludes the upper bound. Values 0 to 3 map to the
                    // four lane centres, the same X values that TransformController uses.
                    position.x = Random.Range(0, 4);
                                        
					if (position.x == 0f)
					{
						position.x = -4.62f;
					}

					if (position.x == 1f)
					{
						position.x = -1.54f;
					}

					if (position.x == 2f)
					{
						position.x = 1.66f;
					}

					if (position.x == 3f)
					{
						position.x = 4.74f;
					}

					obstaclePool[j].transform.position = position;

					lastObstacleZ = transform.position.z;

					break;
				}
			}
		}

		// The value is 8 or less in 9 cases out of 10, so a power-up is tried on roughly one
		// physics step in ten.
		if (Random.Range(0, 10) <= 8)
		{
			return;
		}
		if (transform.position.z <= lastPowerUpZ + lp.powerUpSpan)
		{
			return;
		}

		Vector3 powerUpPosition = transform.position;

		for (int k = 0; k < powerUps.Length; k++)
		{
			Debug.Log(powerUps[k]);

			if (powerUps[k].activeInHierarchy)
			{
				continue;
			}

			powerUps[k].SetActive(true);
			powerUpPosition.x = Random.Range(0, 4);
            
            if (powerUpPosition.x == 0f)
			{
				powerUpPosition.x = -4.62f;
			}

			if (powerUpPosition.x == 1f)
			{
				powerUpPosition.x = -1.54f;
			}

			if (powerUpPosition.x == 2f)
			{
				powerUpPosition.x = 1.66f;
			}

			if (powerUpPosition.x == 3f)
			{
				powerUpPosition.x = 4.74f;
			}

			// A power-up that would sit within 4 units of the last obstacle's Z is pushed 4 units
			// further ahead.
			if (Mathf.Abs(powerUpPosition.z - lastObstacleZ) < 4f)
			{
				powerUpPosition.z += 4f;
			}

			powerUps[k].transform.position = powerUpPosition;
			lastPowerUpZ = transform.position.z;

			break;
		}
	}

    // Wyszukanie największej pozycji Z spośród odcinków toru
	private void GetTracksAndSetLastZ()
	{
        // Requires lp.tory to have at least one piece.
        lastZ = lp.tory[0].transform.position.z;

		for (int i = 0; i < lp.tory.Length; i++)
		{
			if (lp.tory[i].transform.position.z > lastZ)
			{
				lastZ = lp.tory[i].transform.position.z;
			}
		}
	}

	private void PreparePool()
	{
		for (int i = 0; i < obstaclePool.Length; i++)
		{
			// Each slot takes a random obstacle prefab, so the mix of obstacle types is fixed at
			// Start.
			obstaclePool[i] = Instantiate(lp.obstacles[Random.Range(0, lp.obstacles.Length)]);
			obstaclePool[i].SetActive(false);
		}

		for (int j = 0; j < powerUps.Length; j++)
		{
			powerUps[j] = Instantiate(lp.powerUp);
			powerUps[j].SetActive(false);
		}
	}

	private void OnTriggerEnter(Collider target)
	{
        if (target.tag != "Tor")
        {
            return;
        }

		// Only the farthest piece triggers a respawn. For example, with lastZ at 100 and depth 50,
		// the next piece goes to 150, which then becomes lastZ.
		if (target.transform.position.z != lastZ)
		{
			return;
		}

		Vector3 position = target.transform.position;

        // Casts the collider to BoxCollider; its Z size is the piece length used as the spacing.
        float depth = ((BoxCollider)target).size.z;

		avaiableTracks = new GameObject[10];
		avaiableIndex = 0;

		for (int i = 0; i < lp.tory.Length; i++)
		{
			if (!lp.tory[i].activeInHierarchy)
			{
				avaiableTracks[avaiableIndex] = lp.tory[i];

				avaiableIndex++;
			}
		}

		// If no piece is inactive, Range(0, 0) returns 0, the slot read is null, and the lines
		// that follow throw.
		tor = avaiableTracks[Random.Range(0, avaiableIndex)];

		position.z += depth;
		lastZ = position.z;
		tor.transform.position = position;
		tor.SetActive(true);
    }
}
