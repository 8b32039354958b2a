using UnityEngine;
using UnityEngine.UI; // Wajib untuk RawImage

/// <summary>
/// Fades a RawImage back and forth between minAlpha and maxAlpha at a speed picked at random for
/// each sweep.
/// </summary>
public class RandomRawImageBlinker : MonoBehaviour
{
    [Header("Settings")]
    public RawImage targetImage; // Komponen Gambar

    [Header("Speed Randomness")]
    public float minSpeed = 1f;    // Kecepatan minimal
    public float maxSpeed = 8f;    // Kecepatan maksimal

    [Header("Alpha Limits")]
    [Range(0f, 1f)] public float minAlpha = 0.1f; // Batas mati (Samar)
    [Range(0f, 1f)] public float maxAlpha = 1f;   // Batas hidup (Terang)

    [Header("State")]
    public bool isBlinking = true; // Status berkedip

    // Variabel Internal (Ingatan)
    private float currentSpeed;
    private float targetAlpha; // Target transparansi saat ini (mau ke 0 atau 1?)
    private float currentAlpha;

    void Start()
    {
        // Auto cari komponen jika lupa dimasukkan di Inspector
        if (targetImage == null)
            targetImage = GetComponent<RawImage>();

        // Set posisi awal (Mulai dari Terang/Visible)
        currentAlpha = maxAlpha;
        // Starts fully at maxAlpha and first heads toward minAlpha.
        targetAlpha = minAlpha; // Target awal adalah ke mati

        // Pilih kecepatan pertama secara acak
        PickNewSpeed();
    }

    void Update()
    {
        if (isBlinking && targetImage != null)
        {
            // Logika Lerp (Linear Interpolation) untuk Fade perlahan
            // "Geser nilai Alpha saat ini menuju target dengan kecepatan X"
            currentAlpha = Mathf.MoveTowards(currentAlpha, targetAlpha, currentSpeed * Time.deltaTime);

            // Terapkan ke Gambar
            SetAlpha(currentAlpha);

            // Cek apakah sudah sampai di target?
            // Toleransi 0.01f agar tidak kurang khatam
            if (Mathf.Abs(currentAlpha - targetAlpha) < 0.01f)
            {
                // Balik Target (Kalau tadi mau ilang, jadi mau muncul. Dan sebaliknya)
                if (targetAlpha == minAlpha)
                    targetAlpha = maxAlpha;
                else
                    targetAlpha = minAlpha;

                // Ganti kecepatan lagi untuk siklus berikutnya
                PickNewSpeed();
            }
        }
    }

    void PickNewSpeed()
    {
        // The float Random.Range returns a value from minSpeed to maxSpeed inclusive; a 0 speed
        // freezes the fade.
        currentSpeed = Random.Range(minSpeed, maxSpeed);
    }

    // --- Fungsi Public (Agar bisa dipanggil script lain nanti) ---

    public void StartBlink()
    {
        isBlinking = true;
        PickNewSpeed(); // Random speed saat mulai ulang
    }

    // Berhenti berkedip dan langsung set ke kondisi akhir
    public void StopBlink(bool stopAtOnState)
    {
        isBlinking = false;

        // Snap langsung ke nilai ikhar (No fade-out)
        float finalAlpha = stopAtOnState ? maxAlpha : minAlpha;

        SetAlpha(finalAlpha);      // Apply visual immediately
        currentAlpha = finalAlpha; // Update memory immediately
    }

    // Helper private untuk ubah warna RawImage
    private void SetAlpha(float alphaVal)
    {
        // Throws if no RawImage was found; Update checks for null, these direct calls do not.
        Color c = targetImage.color;
        c.a = alphaVal;
        targetImage.color = c;
    }
}
