using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Starts in MainMenu, or the scene named as the argument, and runs one typed command a line.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "press":
                for (int i = 1; i < words.Length; i++)
                {
                    Input.Press(Enum.Parse<KeyCode>(words[i]));
                }
                Engine.RunFrames(1);
                break;
            case "axis":
                Input.SetAxisRaw("Horizontal", float.Parse(words[1]));
                break;
            case "wait":
                Engine.RunFrames((int)Math.Round(float.Parse(words[1]) / Time.deltaTime));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0f);
                break;
            case "click":
                string[] target = words[1].Split('.');
                object value = null;
                if (words.Length > 2)
                {
                    value = bool.TryParse(words[2], out bool flag) ? flag : float.TryParse(words[2], out float number) ? number : words[2];
                }
                Find(target[0]).SendMessage(target[1], value);
                break;
            case "show" when words.Length > 1:
                Show(Find(words[1]).transform, 0);
                break;
            case "show":
                Scene scene = SceneManager.GetActiveScene();
                Console.WriteLine("Scene " + scene.name);
                foreach (GameObject root in scene.GetRootGameObjects())
                {
                    Console.WriteLine("  " + root.name + " (" + root.transform.childCount + " children)");
                }
                break;
            case "gizmos":
                Engine.DrawGizmos();
                break;
            default:
                Console.WriteLine("? unknown command " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    static void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        string line = new string(' ', depth * 2) + go.name + " " + t.position + (go.activeSelf ? " active" : " inactive");
        if (go.layer != 0)
        {
            line += " layer " + go.layer;
        }
        TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
        if (text != null)
        {
            line += " text \"" + text.text + "\"";
        }
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            line += " alpha " + image.canvasRenderer.GetAlpha().ToString("0.00");
        }
        RawImage rawImage = go.GetComponent<RawImage>();
        if (rawImage != null)
        {
            line += " alpha " + rawImage.color.a.ToString("0.00");
        }
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            line += " triggers [" + string.Join(", ", animator.setTriggers) + "]";
        }
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body != null)
        {
            line += " " + body.bodyType;
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }
}
