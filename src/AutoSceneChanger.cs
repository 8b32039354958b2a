using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections; // WAJIB ADA untuk Coroutine

/// <summary>
/// Plays an optional animator trigger on start, then loads targetScene after delayTime seconds no
/// matter what the player does.
/// </summary>
public class AutoSceneChanger : MonoBehaviour
{

    [Header("Settings")]
    public string targetScene = "Scene2"; // Nama scene selanjutnya
    public float delayTime = 4.5f;        // Waktu tunggu (Pas sesuai tali putus)

    [Header("Animation Settings")]
    public Animator anim;            // Masukkan Animator kita (Komikon_2) kesini
    public string animTrigger = "Play"; // Nama Trigger yang dibuat di Animator

    void Start()
    {
        // 1. Jalankan Animasi Download

        if (anim != null)
        {
            anim.SetTrigger(animTrigger);
        }

        // 2. Mulai hitung mundur ganti scene
        StartCoroutine(CountDownAndLoad());
       
    }

    /// <summary>
    /// Uses scaled time, so a Time.timeScale of 0 holds the load back indefinitely.
    /// </summary>
    IEnumerator CountDownAndLoad()
    {
        // Tunggu sekian detik
        yield return new WaitForSeconds(delayTime);

        // Pastikan target scene sudah di masukkan ke Build Settings
        SceneManager.LoadScene(targetScene);
    }
}
