// Stand-in for the Unity engine's rendering side (UnityEngine): cameras, renderers and their
// materials' named values, lights, wind zones and gradients. Nothing is drawn. Only the members that
// the scripts, the example and the tests use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            mFloats = new Dictionary<string, float>(source.mFloats);
            mVectors = new Dictionary<string, Vector4>(source.mVectors);
        }

        public void SetFloat(string name, float value) => mFloats[name] = value;
        public float GetFloat(string name) => mFloats.GetValueOrDefault(name);
        public void SetVector(string name, Vector4 value) => mVectors[name] = value;
        public Vector4 GetVector(string name) => mVectors.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        private Material[] mMaterials;

        /// <summary>
        /// This renderer's own copies of its shared materials, made on first use, as in Unity.
        /// </summary>
        public Material[] materials => mMaterials ??= sharedMaterials.Select(m => new Material(m)).ToArray();

        public Material material => materials.FirstOrDefault();
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float spotAngle = 30f;
        public Color color = Color.white;
    }

    public class WindZone : Component
    {
        public float windMain = 1f;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        /// <summary>
        /// The colour at time t, blended between the two keys around it.
        /// </summary>
        public Color Evaluate(float time)
        {
            GradientColorKey[] keys = colorKeys.OrderBy(k => k.time).ToArray();
            GradientColorKey before = keys.LastOrDefault(k => k.time <= time, keys[0]);
            GradientColorKey after = keys.FirstOrDefault(k => k.time >= time, keys[keys.Length - 1]);
            float t = after.time > before.time ? (time - before.time) / (after.time - before.time) : 0f;
            return new Color(
                before.color.r + (after.color.r - before.color.r) * t,
                before.color.g + (after.color.g - before.color.g) * t,
                before.color.b + (after.color.b - before.color.b) * t,
                before.color.a + (after.color.a - before.color.a) * t);
        }
    }
}
