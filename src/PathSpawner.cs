using UnityEngine;
using System.Collections.Generic; // Diperlukan untuk list/hashset

/// <summary>
/// Under the sad mask, fills grid slots ahead of the player with path prefabs, each slot only once.
/// </summary>
public class PathSpawner : MonoBehaviour
{
    [Header("Detection")]
    public Transform playerTransform;
    public float fixedYPos = -3.5f;
    public float spacing = 1.5f;

    [Header("Look Ahead Settings")]
    [Range(1, 20)]
    public int spawnAheadCount = 5;

    [Header("Spawning Settings")]
    public GameObject pathPrefab;

    // Data "X" yang sudah ada tanahnya
    private HashSet<float> spawnedXPositions = new HashSet<float>();
    private float lastDirection = 1f;

    void Start()
    {
        // Reads playerTransform before the null check in Update, so it must be assigned before
        // Start.
        float startPos = Mathf.Round(playerTransform.position.x / spacing) * spacing;
        // The player's own slot is marked as filled up front, so no path spawns under the player
        // at start.
        spawnedXPositions.Add(startPos);
    }

    void Update()
    {
        if (playerTransform == null) return;

        //Update arah terakhir player
        float h = Input.GetAxisRaw("Horizontal");
        // Keeps the last nonzero direction, so standing still scans the way the player last faced.
        if (h != 0) lastDirection = Mathf.Sign(h);

        if (ChangeMask.isSad)
        {
            ScanAndFillGap();
        }
    }

    void ScanAndFillGap()
    {
        // 1. Cari posisi grid terdekat dari Player sekarang
        float currentRoundPos = Mathf.Round(playerTransform.position.x / spacing) * spacing;

        // 2. Loop sebanyak jarak pandang (spawnAheadCount)
        // Misal: 5, artinya cek 5 grid ke depan secara BERURUTAN
        for (int i = 0; i < spawnAheadCount; i++)
        {
            // Hitung calon posisi: Titik Awal + (1 * arah, 2 * arah, dst...)
            // Kita kalikan lastDirection agar urutannya nge-danuk sesuai kemana player lari
            float checkPos = currentRoundPos + (i * spacing * lastDirection);

            // --- PERBAIKAN PRESISI ANGKA ---
            // Mencegah 1.500000001 tidak terdeteksi sama dengan 1.5
            checkPos = (float)System.Math.Round(checkPos, 2);

            // 3. Cek apakah slot ini KOSONG (belum pernah di-spawn)?
            if (!spawnedXPositions.Contains(checkPos))
            {
                // Jika kosong, LANGSUNG SPAWN (Isi tambalannya)
                // Kita tidak pakai jarak/distance lagi, karena logikanya
                // "Isi semua lubang yang ada di depan pandangan"
                SpawnPath(checkPos);
            }
        }
    }

    void SpawnPath(float xPos)
    {
        Vector3 pos = new Vector3(xPos, fixedYPos, 0f);
        Instantiate(pathPrefab, pos, Quaternion.identity, transform);

        // Langsung catat koordinatnya di HashSet
        spawnedXPositions.Add(xPos);
    }
}
