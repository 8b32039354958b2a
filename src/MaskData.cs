using UnityEngine;

/// <summary>
/// ChangeMask reads maskName; "Angry" and "Sad" are matched exactly, and any other value counts as
/// happy.
/// </summary>
public class MaskData : MonoBehaviour
{
    [Header("Identitas Mask")]
    public string maskName; // Diisi: "Happy", "Sad", atau "Angry"
}
