/*
 * Highlights a tile while it is selected and puts its level's material back when it is deselected.
 * SetActive puts the Selection material on the renderer of the second child of the first child and
 * asks the Tile component to show neighbors. SetInactive hides the neighbors and picks the
 * standard material that matches the object's tag.
 */
using UnityEngine;

public class TileActivate : MonoBehaviour
{
    /// <summary>
    /// Standard materials for each level. City3_Standard and Nature3_Standard also cover the
    /// CityMax and NatureMax tags.
    /// </summary>
    public Material City1_Standard;
    public Material City2_Standard;
    public Material City3_Standard;
    public Material Nature1_Standard;
    public Material Nature2_Standard;
    public Material Nature3_Standard;
    public Material Selection;

    public string Name { get; set; }

    public void SetActive()
    {
        // Must target the same child renderer that SetInactive restores, or the highlight would
        // stay on after deselection.
        gameObject.transform.GetChild(0).transform.GetChild(1).gameObject.GetComponent<Renderer>().material = Selection;
        gameObject.GetComponent<Tile>().ShowNeighbors();
    }
    public void SetInactive()
    {
        gameObject.GetComponent<Tile>().HideNeighbors();
        // A tag other than the eight listed matches no branch, so the Selection material stays on
        // the tile.
        if (gameObject.tag == "City1")
        {
            gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = City1_Standard;
        }
        if (gameObject.tag == "City2")
        {
            gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = City2_Standard;
        }
        if (gameObject.tag == "City3" || gameObject.tag == "CityMax")
        {
            gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = City3_Standard;
        }
        if (gameObject.tag == "Nature1")
        {
            gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Nature1_Standard;
        }
        if (gameObject.tag == "Nature2")
        {
            gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Nature2_Standard;
        }
        if (gameObject.tag == "Nature3" || gameObject.tag == "NatureMax")
        {
            gameObject.transform.GetChild(0).transform.GetChild(1).GetComponent<Renderer>().material = Nature3_Standard;
        }
    }
}
