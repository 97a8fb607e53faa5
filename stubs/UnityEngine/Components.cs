// Stand-in for the Unity engine: sound, meshes, materials, UI and inspector attributes. Nothing is
// drawn or heard.
using System;

namespace UnityEngine
{
    /// <summary>
    /// No sound device: it records that it played.
    /// </summary>
    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>
        /// Ignores the delay and leaves isPlaying true for good, unlike Unity, which waits out the
        /// delay and clears isPlaying once the clip ends.
        /// </summary>
        public void Play(ulong delay)
        {
            isPlaying = true;
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector3[] normals;

        public int vertexCount
        {
            get { return vertices.Length; }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Canvas : Component
    {
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color;
    }
}
