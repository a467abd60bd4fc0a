// Stand-in for the engine's rendering state: renderers, materials and lines keep what the scripts
// set, and nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material instance;

        // One material per renderer, made on first use.
        public Material material { get => instance ??= new Material(); set => instance = value; }
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
        public int renderQueue;

        // Shader settings change nothing without a renderer.
        public void SetInt(string name, int value)
        {
        }

        public void EnableKeyword(string keyword)
        {
        }

        public void DisableKeyword(string keyword)
        {
        }

        internal Material Copy() => new Material { name = name, color = color, renderQueue = renderQueue };
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        public Vector3 GetPosition(int index) => points[index];
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        SrcAlpha,
        OneMinusSrcAlpha
    }
}
