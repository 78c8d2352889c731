/*
 * Stand-in for the Unity engine's 2D physics and rendering components (not the engine): they hold
 * values only. Nothing moves or collides by itself; the host delivers contacts (Host.Contact).
 */
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;

        /// <summary>
        /// Changes velocity at once by force / mass, like Unity's Impulse mode; Unity's default
        /// Force mode applies it over the physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force * (1 / mass); }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }

    public class SurfaceEffector2D : Behaviour
    {
        public float speed;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            colors = new Color[0];
        }

        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        Mesh shared = new Mesh();
        [NonSerialized] bool own;

        /// <summary>The object's own mesh: a copy of the shared one made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (!own)
                {
                    shared = new Mesh { vertices = shared.vertices, triangles = shared.triangles, colors = shared.colors };
                    own = true;
                }
                return shared;
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        [NonSerialized] float startTime;

        void Awake() { startTime = Time.time; }

        /// <summary>
        /// Only time since Awake counts here; Unity's IsAlive asks whether particles are still
        /// emitted or alive.
        /// </summary>
        public bool IsAlive() { return Time.time - startTime < duration; }
    }
}
