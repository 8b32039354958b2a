using UnityEngine;
using System.Collections;

/// <summary>
/// Lets a punch destroy the rock in the trigger, only while the angry mask is on and no punch is
/// running.
/// </summary>
public class RockDetector : MonoBehaviour
{
    [Header("Animation Settings")]
    public Animator playerAnim;
    public string triggerName = "Punch";
    /// <summary>
    /// Time from the animation trigger until the rock is destroyed.
    /// </summary>
    public float impactDelay = 0.3f; // Jeda dikit biar pas tangan nyampe batunya hancur
    
    private GameObject currentRock = null; // Memori untuk mengingat batu mana yang ditabrak
    private bool isAttacking = false; // Mencegah spam tombol berkali-kali

    void Update()
    {
        // Cek apakah tombol 'Space' ditekan
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Cek 1: Apakah ada batu di depan?
            // Cek 2: Apakah player sedang Marah (isAngry)?
            // Cek 3: Apakah tidak sedang animasi lain?
            if (currentRock != null && ChangeMask.isAngry && !isAttacking)
            {
                // The rock is checked again after the wait, since it may have left or been
                // destroyed by then.
                StartCoroutine(PerformPunch());
            }
        }
    }

    IEnumerator PerformPunch()
    {
        // Blocks new punches until the full 0.5 s (0.3 + 0.2) has passed.
        isAttacking = true;
        // 1. Mainkan Animasi Nonjok
        if (playerAnim != null)
        {
            playerAnim.SetTrigger(triggerName);
        }
        // 2. Tunggu momen tangan nyampe (0.3 detik)
        yield return new WaitForSeconds(impactDelay);

        // 3. Hancurkan Batu (Cek dulu siapa tau batunya udah hilang duluan)
        if (currentRock != null)
        {
            DestroyRock();
        }
        
        // 4. Tunggu sisa animasi (total 0.5s dari mulai)
        yield return new WaitForSeconds(0.2f);
        isAttacking = false;
    }

    void DestroyRock()
    {
        Debug.Log("Hancurkan Batu: " + currentRock.name);
        
        // Hancurkan objek
        Destroy(currentRock);
        
        // Reset memori sensor
        currentRock = null; 
    }

    // --- MEMORY DETECTOR ---
    // Fungsi built-in Unity: Dipanggil OTOMATIS saat ada Collider lain masuk
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Cek apakah yang masuk adalah objek bertag "Rock"
        if (collision.CompareTag("Rock"))
        {
            // Holds only the last rock entered; with two overlapping rocks the first is forgotten.
            currentRock = collision.gameObject; // Simpan ke memori
            Debug.Log("Batu terdeteksi! (Tekan Spasi)");
        }
    }
    
    // Fungsi built-in Unity: Dipanggil OTOMATIS saat objek tadi keluar
    void OnTriggerExit2D(Collider2D collision)
    {
        // Cek apakah objek yang pergi itu tadinya batu kita (atau tag Rock)
        if (collision.CompareTag("Rock") && collision.gameObject == currentRock)
        {
            currentRock = null; // Lupakan ingatan
            Debug.Log("Menjauh dari batu...");
        }
    }
}
