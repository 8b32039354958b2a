// Stand-in for the Unity engine: sprites, animator triggers, gizmos and inspector attributes, kept as state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder image of a given size.</summary>
    public sealed class Sprite : Object
    {
        public Sprite(float width, float height)
        {
            bounds = new Bounds { size = new Vector3(width, height, 0f) };
        }

        public Bounds bounds { get; }
    }

    /// <summary>An extent in space.</summary>
    public struct Bounds
    {
        public Vector3 size;
    }

    /// <summary>Shows a sprite in a sorting order.</summary>
    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    /// <summary>Keeps the triggers set and not reset, in the order set.</summary>
    public sealed class Animator : Behaviour
    {
        public readonly List<string> setTriggers = new List<string>();

        public void SetTrigger(string name)
        {
            if (!setTriggers.Contains(name))
            {
                setTriggers.Add(name);
            }
        }

        public void ResetTrigger(string name) => setTriggers.Remove(name);
    }

    /// <summary>Prints what it would draw.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("Gizmos: wire cube at " + center + " size " + size + " " + color);
        }
    }

    /// <summary>Inspector heading; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Inspector hint; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>Inspector slider bounds; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>Inspector text box size; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}
