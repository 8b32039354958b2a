using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One cutscene beat: an optional animator trigger, a wait of animationDuration, then the lines of
/// one speaker.
/// </summary>
[System.Serializable]
public class CutsceneSegment
{
    [Header("Visual Settings")]
    public string animTriggerName;      // Trigger animasi (ex: "PutarRadio")

    [Header("Story Settings")]
    public string speakerName;          // Nama pembicara
    [TextArea(3, 10)]
    public string[] sentences;          // List kalimat dialog
    public float animationDuration = 1f;
}

/// <summary>
/// Plays segments in order, advancing lines on Space or the UI button, then fades and loads
/// nextSceneName.
/// </summary>
public class CutsceneManager : MonoBehaviour
{
    [Header("UI Components")]
    public Animator cutsceneAnimator;
    public GameObject dialogueBox;      // Panel Kotak Dialog
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;

    [Header("Scene Settings")]
    public string nextSceneName = "Scene1";
    public Image fadeImage;             // Opsional: Gambar hitam transisi sebelum ganti scene

    // List berisi semua segmen cerita
    public List<CutsceneSegment> segments;

    // Variabel Internal
    private int currentSegmentIndex = 0; // Nomor Segmen saat ini
    private int currentSentenceIndex = 0; // Nomor Kalimat saat ini
    private bool isDialogueActive = false; // Status dialog (muncul/hilang)
    /// <summary>
    /// Set once the last segment ends, so input during the fade cannot advance again.
    /// </summary>
    private bool isTransitioning = false;  // Status transisi scene (supaya tidak bisa diklik saat mau pindah)

    void Start()
    {
        // Reset Tampilan Awal
        dialogueBox.SetActive(false);
        // An empty segments list makes the first PlaySegment call throw.
        if (fadeImage != null) fadeImage.canvasRenderer.SetAlpha(0f);

        // Panggil Sesi Pertama
        PlaySegment(currentSegmentIndex);
    }

    void Update()
    {
        // Input Keyboard: Tekan Space untuk lanjut dialog
        if (isDialogueActive && !isTransitioning && (Input.GetKeyDown(KeyCode.Space)))
        {
            DisplayNextSentence();
        }
    }

    // Fungsi ini dipanggil oleh Button UI (On Click)
    public void OnNextButtonPressed()
    {
        if (isDialogueActive && !isTransitioning)
        {
            DisplayNextSentence();
        }
    }

    // --- LOGIKA INTI ---

    /// <summary>
    /// Menyiapkan dan memainkan sesi tertentu
    /// </summary>
    void PlaySegment(int index)
    {
        // Reset dialog sementara saat animasi berjalan
        isDialogueActive = false;
        dialogueBox.SetActive(false);

        // Set Nama Pembicara
        if (nameText != null)
            nameText.text = segments[index].speakerName;

        // Mainkan Animasi
        string triggerName = segments[index].animTriggerName;
        if (!string.IsNullOrEmpty(triggerName))
        {
            // Reset trigger agar animasi bisa diulang jika perlu
            cutsceneAnimator.ResetTrigger(triggerName);
            cutsceneAnimator.SetTrigger(triggerName);
        }

        // Tunggu animasi selesai, baru munculkan dialog
        // Kita pakai durasi manual agar lebih presisi daripada merujuk ke onHold
        StartCoroutine(WaitAnimationAndShowDialogue(segments[index].animationDuration));
    }

    /// <summary>
    /// The segment's sentence index resets only here, once the animation wait has passed.
    /// </summary>
    IEnumerator WaitAnimationAndShowDialogue(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Set index kalimat kembali ke 0 (kalimat pertama di segmen ini)
        currentSentenceIndex = 0;

        dialogueBox.SetActive(true);
        isDialogueActive = true;

        // Tampilkan kalimat pertama!
        DisplayNextSentence();
    }

    /// <summary>
    /// Menampilkan kalimat berikutnya dalam array sentences
    /// </summary>
    public void DisplayNextSentence()
    {
        // Cek apakah masih ada kalimat di segmen ini?
        if (currentSentenceIndex < segments[currentSegmentIndex].sentences.Length)
        {
            // Ambil teks kalimat saat ini
            dialogueText.text = segments[currentSegmentIndex].sentences[currentSentenceIndex];

            // Majukan pointer kalimat untuk klik berikutnya
            currentSentenceIndex++;
        }
        else
        {
            // Jika kalimat di segmen ini sudah habis, lanjut ke Segmen Berikutnya
            NextSegment();
        }
    }

    void NextSegment()
    {
        // Past the last segment the index stays out of range, which is why isTransitioning blocks
        // input.
        currentSegmentIndex++;

        if (currentSegmentIndex < segments.Count)
        {
            // Masih ada segmen lagi, mainkan!
            PlaySegment(currentSegmentIndex);
        }
        else
        {
            // Semua segmen habis, pindah scene.
            StartCoroutine(FadeOutAndLoadScene());
        }
    }

    // Efek Layar Hitam sebelum ganti Scene (Opsional)
    IEnumerator FadeOutAndLoadScene()
    {
        isTransitioning = true;
        dialogueBox.SetActive(false);

        if (fadeImage != null)
        {
            // Fade Out Logic (Simple)
            float timer = 0f;
            // Alpha rises from 0 to 1 over about 1 s of scaled time, then the scene loads.
            while (timer < 1f)
            {
                timer += Time.deltaTime;
                fadeImage.canvasRenderer.SetAlpha(timer);
                yield return null;
            }
        }

        // Load Scene
        SceneManager.LoadScene(nextSceneName);
    }
}
