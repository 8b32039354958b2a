/*
 * Shows the strings in lines one at a time with a typewriter effect, and Space or a left click
 * advances them. typingCoroutine doubles as the is-typing flag: TypeLine clears it when a line
 * ends, and AdvanceDialogue checks it to either finish the current line at once or start the next
 * one, disabling the object after the last line.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class Dialogue : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public string[] lines;

    private int index;
    private Coroutine typingCoroutine; // Menyimpan status apakah sedang ngetik
    public float textSpeed = 0.05f;

    void Start()
    {
        textComponent.text = string.Empty;
        StartDialogue();
    }

    void Update()
    {
        // Jika klik mouse KIRI atau tombol SPACE
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            AdvanceDialogue();
        }
    }

    void StartDialogue()
    {
        index = 0;
        typingCoroutine = StartCoroutine(TypeLine());
    }

    IEnumerator TypeLine()
    {
        textComponent.text = string.Empty;

        foreach (char c in lines[index].ToCharArray())
        {
            textComponent.text += c;
            yield return new WaitForSeconds(textSpeed);
        }

        typingCoroutine = null; 
    }

    public void AdvanceDialogue()
    {
        
        if (typingCoroutine != null)
        {
            // Stopping the coroutine leaves partial text, so the full line is written and the
            // handle cleared, which makes the next press advance instead.
            StopCoroutine(typingCoroutine);
            textComponent.text = lines[index];
            typingCoroutine = null;
        }
        
        else
        {
            // With three lines, index 2 is the last, so a press after it finishes disables the
            // object.
            if (index < lines.Length - 1)
            {
                index++;
                
                typingCoroutine = StartCoroutine(TypeLine());
            }
            else
            {
                Debug.Log("Dialogue finished.");
                gameObject.SetActive(false);
            }
        }
    }
}
