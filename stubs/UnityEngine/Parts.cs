// Stand-in for the engine's plain parts: renderers, materials, meshes, physics parts, audio,
// particles, gizmos (which draw nothing) and the inspector attributes. They hold state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : default;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Rigidbody : Component { public float drag; }
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class AudioSource : Behaviour { }

    /// <summary>What the host hands to OnCollisionEnter: the other object.</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        public int maxParticles = 1000;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.AI
{
    /// <summary>Stand-in type so that the namespace exists; the scripts use none of its members.</summary>
    public class NavMeshAgent : Behaviour { }
}
