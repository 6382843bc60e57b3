// Stand-in for UnityEngine Gradient (+ keys), LayerMask and BoundingSphere: plain values with Unity's arithmetic.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public enum GradientMode { Blend = 0, Fixed = 1 }

    [Serializable]
    public class Gradient
    {
        GradientColorKey[] colors = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] alphas = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientMode mode { get; set; }

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])colors.Clone();
            set => colors = Sorted(value, k => k.time);
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])alphas.Clone();
            set => alphas = Sorted(value, k => k.time);
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        static T[] Sorted<T>(T[] keys, Func<T, float> time)
        {
            var copy = (T[])keys.Clone();
            Array.Sort(copy, (a, b) => time(a).CompareTo(time(b)));
            return copy;
        }

        public Color Evaluate(float time)
        {
            Color rgb = Sample(colors, k => k.time, k => k.color, time, Color.Lerp);
            float alpha = Sample(alphas, k => k.time, k => k.alpha, time, Mathf.Lerp);
            return new Color(rgb.r, rgb.g, rgb.b, alpha);
        }

        // Blend interpolates between the keys either side of time; Fixed takes the first key at or after it.
        TValue Sample<TKey, TValue>(TKey[] keys, Func<TKey, float> keyTime, Func<TKey, TValue> value, float time, Func<TValue, TValue, float, TValue> lerp)
        {
            if (keys.Length == 0) return default;
            if (time <= keyTime(keys[0])) return value(keys[0]);
            for (int i = 1; i < keys.Length; i++)
            {
                if (time > keyTime(keys[i])) continue;
                if (mode == GradientMode.Fixed) return value(keys[i]);
                float span = keyTime(keys[i]) - keyTime(keys[i - 1]);
                float t = span <= 0f ? 1f : (time - keyTime(keys[i - 1])) / span;
                return lerp(value(keys[i - 1]), value(keys[i]), t);
            }
            return value(keys[keys.Length - 1]);
        }
    }

    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers; the project's own layers take the free slots from 8 up as they are first named.
        static readonly List<string> names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        [SerializeField] int m_Mask;

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int index = names.IndexOf(layerName);
            if (index >= 0) return index;
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public struct BoundingSphere
    {
        public Vector3 position;
        public float radius;
        public BoundingSphere(Vector3 pos, float rad) { position = pos; radius = rad; }
        public BoundingSphere(Vector4 packedSphere) { position = new Vector3(packedSphere.x, packedSphere.y, packedSphere.z); radius = packedSphere.w; }
    }
}
