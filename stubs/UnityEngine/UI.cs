// Stand-in for the Unity engine: UI images and TextMeshPro text, kept as state.
namespace UnityEngine.UI
{
    /// <summary>A UI image whose alpha lives on its canvas renderer.</summary>
    public sealed class Image : Behaviour
    {
        public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();
    }

    /// <summary>A UI image with a colour.</summary>
    public sealed class RawImage : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine
{
    /// <summary>Holds the alpha a UI element is drawn with.</summary>
    public sealed class CanvasRenderer
    {
        float alpha = 1f;

        public void SetAlpha(float value) => alpha = value;

        public float GetAlpha() => alpha;
    }
}

namespace TMPro
{
    /// <summary>UI text.</summary>
    public sealed class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
