/*
 * Animates a water mesh each frame: vertex heights are rebuilt from the untouched original
 * vertices plus a sine wave and Perlin noise, and two texture layers scroll in opposite
 * directions.
 */
using UnityEngine;


public class WaveGen : MonoBehaviour
{
    public float Scale = 0.5f;
    public float Speed = 5f;
    public float NoiseStrength = 1f;
    public float NoiseWalk = 1f;

    private Vector3[] _originalMesh;

    public Vector2 ScrollSpeed = new Vector2(.02f, .01f);


    private Mesh _mesh;
    private Renderer _renderer;

    public void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        _mesh = GetComponent<MeshFilter>().mesh;
        _renderer = GetComponent<Renderer>();
        _originalMesh = _mesh.vertices;
    }

    private void Update()
    {
        TransformMeshWithSinWaveAndPerlinNoise();
        ScrollTextures();
    }

    private void TransformMeshWithSinWaveAndPerlinNoise()
    {
        // Building from _originalMesh each frame keeps offsets from piling up; with Scale 0.5 the
        // sine moves a vertex up to 0.5 units either way, while Perlin noise, roughly 0 to 1,
        // mostly raises it.
        var vertices = new Vector3[_originalMesh.Length];
        for (var i = 0; i < vertices.Length; i++)
        {
            var vertex = _originalMesh[i];
            vertex.y += Mathf.Sin(Time.time*Speed + _originalMesh[i].x + _originalMesh[i].y + _originalMesh[i].z)*
                        Scale;
            vertex.y +=
                Mathf.PerlinNoise(_originalMesh[i].x + NoiseWalk, _originalMesh[i].y + Mathf.Sin(Time.time*0.1f))*
                NoiseStrength;
            vertices[i] = vertex;
        }
        _mesh.vertices = vertices;
        _mesh.RecalculateNormals();
    }

    private void ScrollTextures()
    {
        var offset = _renderer.material.GetTextureOffset("_MainTex");
        // The main texture drifts forward at half ScrollSpeed and the blend texture backward at
        // full speed, e.g. (0.02, 0.01) over 0.02 s moves them by +(0.0002, 0.0001) and -(0.0004,
        // 0.0002).
        _renderer.material.SetTextureOffset("_MainTex",
            offset + new Vector2(ScrollSpeed.x*Time.deltaTime/2, ScrollSpeed.y*Time.deltaTime/2));

        var blendOffset = _renderer.material.GetTextureOffset("_BlendTex");
        _renderer.material.SetTextureOffset("_BlendTex",
            blendOffset - new Vector2(ScrollSpeed.x*Time.deltaTime, ScrollSpeed.y*Time.deltaTime));
    }
}
