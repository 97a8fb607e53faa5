/*
 * Builds the board: for each vertex of the chosen sphere mesh not in Exceptions, it instantiates
 * seven versions of the tile at the same spot, a visible neutral one and hidden Nature and City
 * versions for levels 1 to 3. Two distinct random vertices then start as Nature level 1 and City
 * level 1. During play changeLevelofTile switches which version of a tile is visible and moves the
 * tile's summed health onto it.
 */
using System.Collections.Generic;
using UnityEngine;


public class Instantiate : MonoBehaviour
{

    Transform myTransform;
    [Header("Mesh To place Objects on")]
    [Range(4, 6)]
    public int sphere_frequency;
    public Transform[] Spheres;

    [Header("Objects to place")]
    public Transform[] obj;
    [Range(0, 1)]
    public float objSize;
    /// <summary>
    /// Indexed [vertex, slot]: slot 0 is neutral, 1 to 3 are Nature levels 1 to 3, and 4 to 6 are
    /// City levels 1 to 3; rows of excepted vertices stay null.
    /// </summary>
    public GameObject[,] objects;

    [Header("Neutral Tile")]
    public GameObject Tiles_Neutral;

    [Header("Nature Level 1")]
    public GameObject[] Tiles_Nature_1;

    [Header("Nature Level 2")]
    public GameObject[] Tiles_Nature_2;

    [Header("Nature Level 3")]
    public GameObject[] Tiles_Nature_3;

    [Header("City Level 1")]
    public GameObject[] Tiles_City_1;

    [Header("City Level 2")]
    public GameObject[] Tiles_City_2;

    [Header("City Level 3")]
    public GameObject[] Tiles_City_3;



    public Mesh mesh;

    int randStart_1;
    int randStart_2;

    /// <summary>
    /// Same vertex list as InstanceHexagon; these vertices get no tiles and cannot be start tiles.
    /// </summary>
    List<int> Exceptions;

    void Start()
    {
        Exceptions = new List<int>() { 4, 5, 6, 8, 11, 12, 13, 16, 17, 20, 21, 23, 28, 29, 30, 31, 34, 35, 40, 46, 55, 56, 58, 63, 64, 67, 68, 69, 71, 78, 80, 81, 84, 85, 86, 87, 89, 93, 96, 98, 103, 104, 105, 106, 107, 109, 110, 112, 113, 114, 115, 116, 117, 119, 120, 121, 122, 123, 124, 126, 133, 136, 141, 143 };
        mesh = Spheres[sphere_frequency - 4].GetComponent<MeshFilter>().mesh;
        myTransform = GetComponent<Transform>();
        objects = new GameObject[mesh.vertexCount, 7];

        // variation is declared outside the loop and only ever set to 3, so from the first coin
        // flip that returns 1, every later vertex uses Nature prefabs 3 to 5; the Nature arrays
        // need six entries.
        int variation = 0;

        for (int i = 0; i < mesh.vertexCount; i++)
        {
            if (!Exceptions.Contains(i))
            {
                // r is 0, 1 or 2, and is the same for all seven versions of a vertex.
                int r = Random.Range(0, 3);
                if (Random.Range(0, 2) ==1)
                {
                    variation = 3;
                }
            


                    objects[i, 0] = NewInstance("Neutral", r, 0, i);
                objects[i, 1] = NewInstance("Nature", r + variation, 1, i);
                objects[i, 2] = NewInstance("Nature", r + variation, 2, i);
                objects[i, 3] = NewInstance("Nature", r + variation, 3, i);
                objects[i, 4] = NewInstance("City", r, 1, i);
                objects[i, 5] = NewInstance("City", r, 2, i);
                objects[i, 6] = NewInstance("City", r, 3, i);

            }
        }

        // Redraws until both starts are distinct vertices outside Exceptions; a mesh with fewer
        // than two such vertices would loop forever.
        do
        {
            randStart_1 = Random.Range(0, mesh.vertexCount);
            randStart_2 = Random.Range(0, mesh.vertexCount);
            Debug.Log(randStart_1 + "  " + randStart_2);
        } while (
        Exceptions.Contains(randStart_1) ||
        Exceptions.Contains(randStart_2) ||
        (randStart_1 == randStart_2));

        changeLevelofTile(randStart_1, 1);
        changeLevelofTile(randStart_2, 4);
    }


    public GameObject NewInstance(string player, int variation, int level, int i)
    {
        // A neutral instance is always created first; for Nature and City it is destroyed and
        // replaced, and only the neutral one stays active.
        GameObject instance = Instantiate(Tiles_Neutral, myTransform);
        instance.SetActive(true);



        if (player == "Nature")
        {
            Destroy(instance);

            if (level == 1)
            {

                instance = Instantiate(Tiles_Nature_1[variation], myTransform);
                instance.tag = "Nature1";
                instance.SetActive(false);
            }

            else if (level == 2)
            {
                instance = Instantiate(Tiles_Nature_2[variation], myTransform);
                instance.tag = "Nature2";
                instance.SetActive(false);
            }

            else if (level == 3)
            {
                instance = Instantiate(Tiles_Nature_3[variation], myTransform);
                instance.tag = "Nature3";
                instance.SetActive(false);
            }
        }
        else if (player == "City")
        {
            Destroy(instance);

            if (level == 1)
            {
                instance = Instantiate(Tiles_City_1[variation], myTransform);
                instance.tag = "City1";
                instance.SetActive(false);
            }
            else if (level == 2)
            {
                instance = Instantiate(Tiles_City_2[variation], myTransform);
                instance.tag = "City2";
                instance.SetActive(false);
            }
            else if (level == 3)
            {
                instance = Instantiate(Tiles_City_3[variation], myTransform);
                instance.tag = "City3";
                instance.SetActive(false);
            }


        }

        // Controls reads the index back from this name by removing the five characters of Tile and
        // the space.
        instance.name = "Tile " + i.ToString();
        instance.transform.localPosition = mesh.vertices[i];
        instance.transform.localScale = Vector3.one * objSize;
        Vector3 normal = mesh.normals[i];
        // Points the tile at the parent's origin, with the vertex normal as up.
        instance.transform.LookAt(myTransform, normal.normalized);

        return instance;
    }

    public void changeLevelofTile(int Tile, int TargetLevel)
    {
        // setze alle gameobject auf falsch 
        objects[Tile, 0].SetActive(false);
        objects[Tile, 1].SetActive(false);
        objects[Tile, 2].SetActive(false);
        objects[Tile, 3].SetActive(false);
        objects[Tile, 4].SetActive(false);
        objects[Tile, 5].SetActive(false);
        objects[Tile, 6].SetActive(false);

        // Upgrade and CheckTileLevel set the new tag on the slot they leave, so every slot but the
        // target gets back the tag NewInstance gave it.
        for (int level = 1; level < 7; level++)
        {
            if (level != TargetLevel)
            {
                // Level 5 gives City + (4 % 3 + 1), that is City2, and level 3 gives Nature3; slot
                // 0 is skipped, so its tag is never restored here.
                objects[Tile, level].tag = (level < 4 ? "Nature" : "City") + ((level - 1) % 3 + 1);
            }
        }

        // Summiere alle Objecthealthwerte
        float saveHealth = objects[Tile, 0].GetComponent<TileHealthManager>().Health + objects[Tile, 1].GetComponent<TileHealthManager>().Health
            + objects[Tile, 2].GetComponent<TileHealthManager>().Health + objects[Tile, 3].GetComponent<TileHealthManager>().Health
            + objects[Tile, 4].GetComponent<TileHealthManager>().Health + objects[Tile, 5].GetComponent<TileHealthManager>().Health
            + objects[Tile, 6].GetComponent<TileHealthManager>().Health;

        // setze alle objekthealthwerte auf 0
        objects[Tile, 0].GetComponent<TileHealthManager>().Health = 0;
        objects[Tile, 1].GetComponent<TileHealthManager>().Health = 0;
        objects[Tile, 2].GetComponent<TileHealthManager>().Health = 0;
        objects[Tile, 3].GetComponent<TileHealthManager>().Health = 0;
        objects[Tile, 4].GetComponent<TileHealthManager>().Health = 0;
        objects[Tile, 5].GetComponent<TileHealthManager>().Health = 0;
        objects[Tile, 6].GetComponent<TileHealthManager>().Health = 0;

        // setze gewählte Tile aktiv und gib ihm gespeicherten healthwert 
        objects[Tile, TargetLevel].SetActive(true);
        // Health is conserved: if a captured target holds 1 and the other slots hold 0, the new
        // slot starts at 1; every slot needs a TileHealthManager.
        objects[Tile, TargetLevel].GetComponent<TileHealthManager>().Health = saveHealth;
    }




    /// <summary>
    /// Visits indices 0 to 149 and rescales only the neutral slot 0 of each tile.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < 150; i++)
        {
            if (!Exceptions.Contains(i))
            {


                objects[i, 0].transform.localScale = Vector3.one * objSize;
            }
        }
    }
}
