// Stand-in for the Unity components the game's scripts use: colliders as boxes, a Rigidbody without an engine,
// renderers, texts and canvases that only hold whether and what they show, and an AudioSource that only logs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Colliders are boxes of the given size centred on the position, aligned with the world
        /// axes and ignoring rotation, whereas Unity's colliders turn with their transform.
        /// </summary>
        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal Vector3 force;

        /// <summary>
        /// Force only accumulates for Host.Frame, which adds it to velocity times deltaTime with no
        /// mass, drag or gravity; Unity's Rigidbody also applies gravity by default.
        /// </summary>
        public void AddForce(Vector3 f) => force += f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color;

        public void SetColor(string property, Color c)
        {
            // Only "_Color" is kept; any other property is ignored, where Unity stores it on the
            // material.
            if (property == "_Color") color = c;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Canvas : Behaviour { }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
        public int heightmapWidth, heightmapHeight;
        public float[,] heights;  //host side

        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            heights ??= new float[heightmapWidth, heightmapHeight];
            for (int i = 0; i < values.GetLength(0); i++)
                for (int j = 0; j < values.GetLength(1); j++)
                    heights[xBase + i, yBase + j] = values[i, j];
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public List<AudioClip> played = new List<AudioClip>();  //host side

        public void PlayOneShot(AudioClip clip, float volume)
        {
            played.Add(clip);
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        //the nearest collider box that the ray enters from outside
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (Collider c in Host.Live().SelectMany(g => g.GetComponents<Collider>()))
            {
                float enter = Enter(ray, c);
                if (enter >= 0 && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        //distance along the ray to where it enters the box; -1 when it misses or starts inside
        static float Enter(Ray ray, Collider c)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { c.min.x, c.min.y, c.min.z }, max = { c.max.x, c.max.y, c.max.z };
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }
}
