using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Under the sad mask, spawns ground on the layer of groundLayer in the 1..spawnAheadCount slots
/// ahead, skipping slots ground already fills.
/// </summary>
public class PathSpawnerFinal : MonoBehaviour
{
    [Header("1. Masukkan Player Disini")]
    public Transform playerTransform;

    [Tooltip("Isi angka Y ini manual sesuai posisi tanah di Scene kamu")]
    public float spawnYPos = -3.5f;
    public float spacing = 1.5f; // Jarak antar anak tangga/tanah

    [Range(1, 20)]
    public int spawnAheadCount = 3; // Jarak pandang spawn ke depan

    [Header("2. Setting Posisi (PENTING)")]
    public GameObject pathPrefab; // Prefab Tanah

    [Header("3. Setting Logic")]
    public LayerMask groundLayer; // Layer "Ground" untuk cek ada tanah atau tidak

    // Ingatan spawner
    private HashSet<float> memoryX = new HashSet<float>();
    private float lastDirection = 1f;

    void Awake()
    {
        // With no player set, this object's own position is used.
        if (playerTransform == null) playerTransform = this.transform;
    }

    void Update()
    {
        // Deteksi Arah Player
        float inputX = Input.GetAxisRaw("Horizontal");
        if (Mathf.Abs(inputX) > 0.1f) lastDirection = Mathf.Sign(inputX);

        // Cek Mask (Jika isSad = True, munculkan jembatan)
        if (ChangeMask.isSad)
        {
            ScanAndSpawn();
        }
    }

    void ScanAndSpawn()
    {
        // 1. Cari Titik Dasar
        float basePos = Mathf.Round(playerTransform.position.x / spacing) * spacing;

        // 2. Loop ke depan
        for (int i = 1; i <= spawnAheadCount; i++)
        {
            float checkPos = basePos + (i * spacing * lastDirection);

            // Rounding biar aman
            checkPos = Mathf.Round(checkPos * 100f) / 100f;

            // Jika belum tercatat di memori
            if (!memoryX.Contains(checkPos))
            {
                // CEK ANTI TUMPANG TINDIH (Raycast Box)
                // Kita cek ke posisi X, Y spawn untuk melihat apakah ada tanah "Ground"
                // Ukuran box sedikit lebih kecil biar gak kedeteksi diri sendiri
                Vector2 boxCenter = new Vector2(checkPos, spawnYPos);
                // Box is 90% of a slot wide so it does not catch ground in the next slot.
                Vector2 boxSize = new Vector2(spacing * 0.9f, 0.5f); // Lebar tanah, tebal dikit

                if (Physics2D.OverlapBox(boxCenter, boxSize, 0f, groundLayer) != null)
                {
                    // Ada tanah lama (Blocking), skip jangan ditimpa
                    memoryX.Add(checkPos);
                }
                else
                {
                    // Kosong, SPAWN!
                    SpawnPath(checkPos);
                }
            }
        }
    }

    void SpawnPath(float xPos)
    {
        Vector3 spawnPosition = new Vector3(xPos, spawnYPos, 0f);

        // Spawn
        GameObject newPath = Instantiate(pathPrefab, spawnPosition, Quaternion.identity);

        // --- PENTING: PAKSA LAYER SESUAI INSPECTOR ---
        newPath.layer = GetLayerIndex(groundLayer);

        memoryX.Add(xPos);
    }

    // Helper function biar gak pusing convert LayerMask ke int
    int GetLayerIndex(LayerMask layerMask)
    {
        // Returns the highest set bit: a mask with only layer 8 gives 8, several layers give the
        // highest one, and 0 gives -1, which is not a valid layer.
        int val = layerMask.value;
        int count = 0;
        while (val > 0)
        {
            val >>= 1;
            count++;
        }
        return count - 1; // Dikurang 1 karena index dimulai dari 0
    }

    // Visualisasi di Scene View (Supaya kita bisa lihat dimana target spawn)
    private void OnDrawGizmos()
    {
        if (playerTransform == null) return;
        Gizmos.color = Color.yellow;

        // Gambar Box Target Spawn di depan Player
        float basePos = Mathf.Round(playerTransform.position.x / spacing) * spacing;
        for (int i = 1; i <= spawnAheadCount; i++)
        {
            float checkPos = basePos + (i * spacing * lastDirection);
            Vector3 size = new Vector3(spacing * 0.9f, 0.5f, 0f);
            Gizmos.DrawWireCube(new Vector3(checkPos, spawnYPos, 0), size);
        }
    }
}
