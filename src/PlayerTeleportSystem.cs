using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Z jumps to a set target; R returns to where the player was about timeLag seconds ago, using
/// positions stored every physics step.
/// </summary>
public class PlayerTeleportSystem : MonoBehaviour
{
    [Header("1. Teleport ke Area (Tombol Z)")]
    public Transform teleportTarget; // Slot untuk masukin Target ESP (Pembelok)

    [Header("2. Time Jump (Tombol R)")]
    public float timeLag = 3.0f; // Mau mundur berapa detik?

    // Variabel Internal
    private List<Vector3> positionHistory; // Database posisi masa lalu
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        positionHistory = new List<Vector3>(); // Buat ingatan kosong
    }

    void Update()
    {
        // INPUT 1: Tekan 'Z' untuk Teleport ke Target
        if (Input.GetKeyDown(KeyCode.Z))
        {
            TeleportToTarget();
        }

        // INPUT 2: Tekan 'R' untuk Time Jump (Mundur Waktu)
        if (Input.GetKeyDown(KeyCode.R))
        {
            TimeJump();
        }
    }
    
    void FixedUpdate()
    {
        // Merekam posisi player terus menerus (setiap langkah fisika)
        RecordPosition();
    }

    // --- FUNGSI 1: TELEPORT ESP ---
    void TeleportToTarget()
    {
        // Cek dulu target-nya sudah diisi belum? Biar gak error
        if (teleportTarget != null)
        {
            transform.position = teleportTarget.position;

            // Reset kecepatan biar gak terbawa momentum berlebih
            if (rb != null) rb.velocity = Vector2.zero;

            // RESET HISTORY: Supaya kalau habis teleport ESP, Time Jump-nya gak error menarik local
            positionHistory.Clear();

            Debug.Log("Teleport ke Target Area berhasil!");
        }
        else
        {
            Debug.LogWarning("Slot 'Teleport Target' di Inspector masih kosong!");
        }
    }

    // --- FUNGSI 2: TIME JUMP ---
    void TimeJump()
    {
        // Cek apakah ada data masa lalu?
        if (positionHistory.Count > 0)
        {
            // Posisi TERLAMA (Index Terakhir)
            int targetIndex = positionHistory.Count - 1;
            Vector3 targetPosition = positionHistory[targetIndex];

            // Langsung pindah posisi player ke masa lalu
            transform.position = targetPosition;

            // Reset kecepatan
            if (rb != null) rb.velocity = Vector2.zero;

            // RESET HISTORY 
            positionHistory.Clear();

            // Logs timeLag even when less history has built up.
            Debug.Log("Time Jump ke " + timeLag + " detik yang lalu!");
        }
        else
        {
            Debug.Log("Data masa lalu belum cukup (Mainkan game lebih lama).");
        }
    }

    // --- FUNSI REKAM JEJAK ---
    void RecordPosition()
    {
        // Masukkan posisi SEKARANG ke INDEX 0 (Paling Depan)
        positionHistory.Insert(0, transform.position);

        // Hitung butuh berapa frame? (3 detik / 0.02s = 150 frame)
        float framesNeeded = Mathf.Round(timeLag / Time.fixedDeltaTime);

        // Jika kelebihan, hapus yang paling belakang (yang baru saja dilewati 3 detik lalu)
        if (positionHistory.Count > framesNeeded)
        {
            positionHistory.RemoveAt(positionHistory.Count - 1);
        }
    }
}
