/*
 * Scatters randomly chosen prefabs over the vertices of one of the Spheres meshes, placing each at
 * its vertex and orienting it by the vertex normal. Update reapplies objSize every frame, so the
 * slider resizes placed objects live.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceHexagon : MonoBehaviour
{

    /// <summary>
    /// Vertex indices that get no object, or the only ones that do when InvertExceptions is set.
    /// </summary>
    List<int> Exceptions = new List<int>() { 4, 5, 6, 8, 11, 12, 13, 16, 17, 20, 21, 23, 28, 29, 30, 31, 34, 35, 40, 46, 55, 56, 58, 63, 64, 67, 68, 69, 71, 78, 80, 81, 84, 85, 86, 87, 89, 93, 96, 98, 103, 104, 105, 106, 107, 109, 110, 112, 113, 114, 115, 116, 117, 119, 120, 121, 122, 123, 124, 126, 133, 136, 141, 143 };
    Transform myTransform;
    [Header("Mesh To place Objects on")]
    [Range(4, 6)]
    public int sphere_frequency;
    public Transform[] Spheres;

    [Header("Objects to place")]
    public Transform[] obj;
    [Range(0, 1)]
    public float objSize;
    Transform[] objects;

    public bool InvertExceptions = false;


    void Start()
    {
        // sphere_frequency 4 to 6 selects Spheres[0] to Spheres[2].
        Mesh mesh = Spheres[sphere_frequency - 4].GetComponent<MeshFilter>().mesh;
        myTransform = GetComponent<Transform>();
        objects = new Transform[mesh.vertexCount];

        for (int i = 0; i < mesh.vertexCount; i++)
        {
            // With InvertExceptions false, Contains(i) == false places every vertex not listed.
            if (Exceptions.Contains(i) == InvertExceptions)
            {
                int r = Random.Range(0, obj.Length);
                Transform instance = Instantiate(obj[r], myTransform);
                instance.name = "Tile " + i.ToString() ;
                instance.transform.localPosition = mesh.vertices[i];
                instance.localScale = Vector3.one * objSize;

                Vector3 normal = mesh.normals[i];
                instance.LookAt(myTransform, normal.normalized);

                // Skipped vertices leave null entries, which Update passes over.
                objects[i] = instance;
            }
        }
    }

    void Update()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i] == null)
                continue;

            objects[i].localScale = Vector3.one * objSize;
        }
    }
}
