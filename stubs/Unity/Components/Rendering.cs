// Stand-in for Unity's rendering types (Camera, Screen, Cursor, Renderer, SpriteRenderer, MeshRenderer,
// MeshFilter, Mesh, Material, Sprite, Gizmos): own code, only the members the game calls; nothing is drawn,
// the components only hold what scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        // No projection is simulated: the point relative to the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public static class Screen
    {
        public static int height => 1080;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled { get; set; } = true;

        // Like Unity's instance material: made for this renderer on first use if none was set.
        public Material material
        {
            get { return _material ?? (_material = new Material(name + " (Instance)")); }
            set { _material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set { _vertices = (Vector3[])value.Clone(); }
        }

        // Nothing is lit here, so there are no normals to rebuild.
        public void RecalculateNormals() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

        public Material(string name) { this.name = name; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            return _offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
