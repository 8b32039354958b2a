using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handlers for menu buttons.
/// </summary>
public class MainMenu : MonoBehaviour
{
    [Header("Settings")]
    // Masukkan nama scene utama kamu atau scene inside building nanti
    public string gameSceneName = "Scene1"; 

    public void StartGame()
    {
        Debug.Log("Loading Scene: " + gameSceneName);
        // The scene must be in the build settings or loading fails.
        SceneManager.LoadScene(gameSceneName);
    }

    public void QuitGame()
    {
        Debug.Log("Keluar dari Game...");
        // Does nothing in the editor.
        Application.Quit();
    }
}
