/*
 * Keeps each tile's list of touching tiles and repaints them: ShowNeighbors gives every neighbor
 * the highlight material, and HideNeighbors gives each one back the standard material for its tag.
 * Controls checks this list to allow a move.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tile : MonoBehaviour
{
    public Material City1_Standard;
    public Material City2_Standard;
    public Material City3_Standard;

    public Material Nature1_Standard;
    public Material Nature2_Standard;
    public Material Nature3_Standard;

    public Material Tile_Neutral;

    public Material Selection;
    public Material Selection_Neighbors;
    /// <summary>
    /// Grows on every trigger entry and is never shrunk, so a tile entering twice is listed twice.
    /// </summary>
    public List<GameObject> neighbors = new List<GameObject>();

    private void OnTriggerEnter(Collider collider)
    {
        // Any collider counts, whatever its tag.
        neighbors.Add(collider.gameObject);
    }

    public void ShowNeighbors()
    {
        for (int i = 0; i < neighbors.Count; i++)
        {
            // The material sits on child 1 of the neighbor's child 0; each neighbor needs that
            // hierarchy.
            neighbors[i].transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Selection_Neighbors;
        }
    }

    /// <summary>
    /// Each neighbor's current tag decides its material, so a tile that changed level since
    /// ShowNeighbors gets its new look.
    /// </summary>
    public void HideNeighbors()
    {
        for (int i = 0; i < neighbors.Count; i++)
        {
            if (neighbors[i].gameObject.tag == "City1")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = City1_Standard;
            if (neighbors[i].gameObject.tag == "City2")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = City2_Standard;
            // Level 3 and Max share the level 3 material.
            if (neighbors[i].gameObject.tag == "City3" || neighbors[i].gameObject.tag == "CityMax")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = City3_Standard;
            if (neighbors[i].gameObject.tag == "Nature1")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Nature1_Standard;
            if (neighbors[i].gameObject.tag == "Nature2")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Nature2_Standard;
            if (neighbors[i].gameObject.tag == "Nature3" || neighbors[i].gameObject.tag == "NatureMax")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Nature3_Standard;
            // Neighbors with any other tag keep the highlight material.
            if (neighbors[i].gameObject.tag == "Tile")
                neighbors[i].gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Tile_Neutral;
        }
    }


}
