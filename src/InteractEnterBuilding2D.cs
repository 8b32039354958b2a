/*
 * Lets a player-tagged collider inside this object's 2D trigger load a named scene by pressing the
 * interact key, and shows a prompt while the player is inside. Trigger enter sets canInteract and
 * trigger exit clears it; Update acts only while it is true.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class InteractEnterBuilding2D : MonoBehaviour
{
    [Header("Scene")]
    [Tooltip("InsideBuilding")]
    public string sceneName;

    [Header("Player Settings")]
    public string playerTag = "Player";
    public KeyCode interactKey = KeyCode.E;

    [Header("UI Prompt)")]
    [Tooltip("Assign TextMeshProUGUI dari Canvas yang menampilkan 'Tekan [E] untuk masuk'")]
    public TextMeshProUGUI promptText;

    private bool canInteract = false;

    private void Start()
    {
        if (promptText != null)
        {
            promptText.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (canInteract && Input.GetKeyDown(interactKey))
        {
            // An empty or unset name logs a warning and returns, so nothing loads and the key can
            // be pressed again.
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogWarning("Scene name belum di-set pada " + gameObject.name);
                return;
            }
            SceneManager.LoadSceneAsync(sceneName);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag(playerTag)) return;

        canInteract = true;

        if (promptText != null)
        {
            // The prompt shows the key's enum name, for example [E] for the default KeyCode.E.
            promptText.text = $"Tekan [{interactKey}] untuk masuk";
            promptText.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag(playerTag)) return;

        canInteract = false;
        if (promptText != null)
        {
            promptText.gameObject.SetActive(false);
        }
    }
}
