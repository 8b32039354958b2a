using UnityEngine;

/// <summary>
/// Cycles mask and costume prefabs on Q and sets the static mood flags read by the path spawners
/// and RockDetector.
/// </summary>
public class ChangeMask : MonoBehaviour
{
    [Header("Mask Settings")]
    public GameObject[] maskPrefabs; // Now contains 2 prefabs: [0] = Happy, [1] = Sad
    public Transform maskSpawnParent;

    [Header("Costume/Body Settings")]
    public GameObject[] costumePrefabs; // SIZE = 2 (0 = Pakaian Senang, 1 = Pakaian Sedih)
    public Transform costumeSpawnParent;

    [Header("Status")]
    public static bool isAngry;
    public static bool isSad;
    public static bool isHappy;

    // INTERNAL MEMORY
    private GameObject currentActiveMask;
    private GameObject currentActiveCostume;
    private int currentIndex = 0;
    public int currentRateChar;

    void Start()
    {
        // Spawn Initial (Happy + Pakaian Happy)
        SpawnMaskAndCostume(0);
    }

    void Update()
    {
        // TEST: Tekan tombol Q
        if (Input.GetKeyDown(KeyCode.Q))
        {
            ChangeMaskKey();
        }
    }

    void ChangeMaskKey()
    {
        // 1. Increment Index (Cuma ada 2: 0 dan 1)
        currentIndex++;

        // Reset ke 0 jika sudah mentok di 1 (Loop terus Happy -> Sad -> Happy -> Sad)
        if (currentIndex >= maskPrefabs.Length)
        {
            currentIndex = 0;
        }

        // 2. Spawn Both
        SpawnMaskAndCostume(currentIndex);
    }

    void SpawnMaskAndCostume(int index)
    {
        // --- A. SPAWN MASK ---
        if (currentActiveMask != null)
        {
            // Destroy runs at the end of the frame, so old and new both exist for this frame.
            Destroy(currentActiveMask);
        }

        // Instantiate Mask
        currentActiveMask = Instantiate(maskPrefabs[index], maskSpawnParent);
        currentActiveMask.transform.localPosition = Vector3.zero;
        currentActiveMask.transform.localRotation = Quaternion.identity;
        currentActiveMask.transform.localScale = Vector3.one;

        // Cek Data Mask
        MaskData data = currentActiveMask.GetComponent<MaskData>();
        // The flags follow maskName, not the index; a mask with no MaskData leaves them unchanged.
        CheckMaskStatus(data);


        // --- B. SPAWN COSTUME BASED ON INDEX ---
        // 1. Hapus Costume Lama
        if (currentActiveCostume != null)
        {
            Destroy(currentActiveCostume);
        }

        // 2. Cek apakah Array Costume punya isi pas index masalah
        // Kita memetakan: Index 0 (Happy Mask) -> Costume 0 (Happy Suit)
        //                  Index 1 (Sad Mask)   -> Costume 1 (Sad Suit)
        if (index < costumePrefabs.Length && costumePrefabs[index] != null)
        {
            currentActiveCostume = Instantiate(costumePrefabs[index], costumeSpawnParent);
            currentActiveCostume.transform.localPosition = Vector3.zero;
            currentActiveCostume.transform.localRotation = Quaternion.identity;
            currentActiveCostume.transform.localScale = Vector3.one;
        }
    }

    void CheckMaskStatus(MaskData data)
    {
        if (data != null)
        {
            Debug.Log("Mask Baru: " + data.maskName);

            if (data.maskName == "Angry")
            {
                Debug.Log("Sedang Marah");
                isAngry = true;
                isHappy = false;
                isSad = false;
            }
            else if (data.maskName == "Sad")
            {
                Debug.Log("Sedang Sedih");
                isAngry = false;
                isHappy = false;
                isSad = true;
            }
            else
            {
                Debug.Log("Sedang Senang");
                isAngry = false;
                isHappy = true;
                isSad = false;
            }
        }
        else
        {
            Debug.LogWarning("Prefab Mask ini belum dipasang script MaskData!");
        }
    }
}
