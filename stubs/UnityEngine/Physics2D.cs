// Stand-in for the Unity engine: 2D boxes, trigger messages, box queries and falling bodies.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>A 2D collider as the scripts see it.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box centred on its transform.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    /// <summary>How a body moves: Kinematic stays put, Dynamic falls and turns.</summary>
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic
    }

    /// <summary>How AddTorque applies: at once.</summary>
    public enum ForceMode2D
    {
        Impulse
    }

    /// <summary>A body moved each physics step; no collision response.</summary>
    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public Vector2 velocity;
        public float angularVelocity;
        public float rotation;

        /// <summary>
        /// The mode is ignored and the torque is added to angularVelocity as it stands, whereas
        /// Unity's Impulse mode divides the torque by the body's inertia.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque;
        }
    }

    /// <summary>A set of layers as bits.</summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>Box queries and the physics step with its trigger messages.</summary>
    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>A collider on a layer in the mask whose box overlaps the given box; the angle is ignored.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            return Colliders().Find(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlaps(point, size, c.transform.position, c.size));
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject go in SceneManager.All())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || !go.activeInHierarchy)
                {
                    continue;
                }
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    // Gravity is fixed here at -9.81 on y, unlike Unity, where Physics2D.gravity
                    // can be changed; the rotation is also never written back to the transform.
                    body.velocity.y += -9.81f * body.gravityScale * dt;
                    body.rotation += body.angularVelocity * dt;
                }
                go.transform.position += (Vector3)(body.velocity * dt);
            }

            List<BoxCollider2D> colliders = Colliders();
            HashSet<(BoxCollider2D, BoxCollider2D)> current = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in colliders)
            {
                foreach (BoxCollider2D b in colliders)
                {
                    // Here a trigger pair needs no Rigidbody2D, unlike Unity, where at least one
                    // of the two colliders must have one; only the first BoxCollider2D of each
                    // object counts.
                    if (a.id < b.id && (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && Overlaps(a.transform.position, a.size, b.transform.position, b.size))
                    {
                        current.Add((a, b));
                    }
                }
            }
            foreach (var pair in current)
            {
                if (!touching.Contains(pair))
                {
                    Notify(pair, "OnTriggerEnter2D");
                }
            }
            foreach (var pair in touching)
            {
                if (!current.Contains(pair))
                {
                    Notify(pair, "OnTriggerExit2D");
                }
            }
            touching = current;
        }

        static void Notify((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            Tell(pair.a.gameObject, message, pair.b);
            Tell(pair.b.gameObject, message, pair.a);
        }

        static void Tell(GameObject go, string message, Collider2D other)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour script && script != null && go.activeInHierarchy)
                {
                    Engine.Send(script, message, other);
                }
            }
        }

        static List<BoxCollider2D> Colliders()
        {
            List<BoxCollider2D> colliders = new List<BoxCollider2D>();
            foreach (GameObject go in SceneManager.All())
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled && go.activeInHierarchy)
                {
                    colliders.Add(box);
                }
            }
            return colliders;
        }

        static bool Overlaps(Vector2 a, Vector2 aSize, Vector2 b, Vector2 bSize)
        {
            return Mathf.Abs(a.x - b.x) * 2f < aSize.x + bSize.x && Mathf.Abs(a.y - b.y) * 2f < aSize.y + bSize.y;
        }
    }
}
