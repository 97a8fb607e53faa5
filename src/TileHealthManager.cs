/*
 * Grows a tile's health over time and moves the tile between levels by changing its tag and
 * passing a level index to changeLevelofTile on the Center object's Instantiate component. While
 * RoundManager's RoundTimeCounter is true, Update adds the current level's regain rate per second.
 * Once health reaches that level's threshold, Update calls Upgrade, then writes the rounded health
 * to two Text labels. CheckTileLevel instead derives the level from health bands alone, so it can
 * lower a tile as well as raise it. Nature levels use indices 1 to 3 and City levels 4 to 6, and
 * the Max tags reuse 3 and 6.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TileHealthManager : MonoBehaviour
{
    /// <summary>
    /// Accumulates fractional growth. Update replaces it with its absolute value every frame.
    /// </summary>
    public float Health;
    /// <summary>
    /// Rounded copy of Health, refreshed every frame in Update and again at the start of
    /// CheckTileLevel.
    /// </summary>
    public int Health_Int;
    UnitManager UnitManager;
    RoundManager RoundManager;

    /// <summary>
    /// Index of this tile as passed to changeLevelofTile.
    /// </summary>
    private int targetIndex;

    void Start()
    {
        // Both managers are looked up on an object named GameControl. If it is missing, Find
        // returns null and the GetComponent call throws.
        UnitManager = GameObject.Find("GameControl").GetComponent<UnitManager>();
        RoundManager = GameObject.Find("GameControl").GetComponent<RoundManager>();
        // Expects the object name to be five characters followed by the tile index, e.g. "Tile 12"
        // gives 12. Any other name makes int.Parse throw.
        targetIndex = int.Parse(name.Remove(0, 5));
    }

    void Update()
    {
        // Growth and the label text change only while this flag is true.
        if (RoundManager.GetComponent<RoundManager>().RoundTimeCounter)
        {
            // These checks run in sequence within the same frame. After an upgrade this object is
            // inactive with its own level's tag again, so no later block runs for it.
            if (gameObject.tag == "City1" || gameObject.tag == "Nature1")
            {
                // Example: with HealthRegain_1 of 2, each second adds 2 health regardless of frame
                // rate.
                Health += Time.deltaTime * UnitManager.HealthRegain_1;
                // Health is not reset on upgrade, so the next level grows on from the current
                // total toward its own threshold.
                if (Health >= UnitManager.HealthThreshold_1)
                {
                    Upgrade();
                }
            }
            if (gameObject.tag == "City2" || gameObject.tag == "Nature2")
            {
                Health += Time.deltaTime * UnitManager.HealthRegain_2;
                if (Health >= UnitManager.HealthThreshold_2)
                {
                    Upgrade();
                }
            }
            // From level 3 Upgrade sets a Max tag, which none of these blocks match, so growth
            // stops there.
            if (gameObject.tag == "City3" || gameObject.tag == "Nature3")
            {
                Health += Time.deltaTime * UnitManager.HealthRegain_3;
                if (Health >= UnitManager.HealthThreshold_3)
                {
                    Upgrade();
                }
            }

            // Both labels under the second child show the same rounded value.
            gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = Mathf.RoundToInt(Health).ToString();
            gameObject.transform.GetChild(1).transform.GetChild(1).GetComponent<Text>().text = Mathf.RoundToInt(Health).ToString();
        }

        // Runs even when the round flag is false. For example, Health of -4.6 becomes Health_Int 5
        // and Health 4.6.
        Health_Int = Mathf.Abs(Mathf.RoundToInt(Health));
        Health = Mathf.Abs(Health);
    }
    /// <summary>
    /// Maps health to a level. Below HealthThreshold_1 gives level 1, from HealthThreshold_1 up to
    /// HealthThreshold_2 gives level 2, and from HealthThreshold_2 up to HealthThreshold_3 gives
    /// level 3. At or above HealthThreshold_3 no tag changes. Example with thresholds 10, 20 and
    /// 30: health 24 turns Nature2 into Nature3 and passes index 3. With ascending thresholds the
    /// bands do not overlap, so at most one block changes the tag.
    /// </summary>
    public void CheckTileLevel()
    {
        Health_Int = Mathf.RoundToInt(Health);

        // Each band lists every other tag of that side but its target, so a tile already at the
        // target level is left alone and triggers no call.
        if (Health_Int >= UnitManager.HealthThreshold_2 && Health_Int < UnitManager.HealthThreshold_3)
        {
            if (gameObject.tag == "Nature1" || gameObject.tag == "Nature2" || gameObject.tag == "NatureMax")
            {
                gameObject.tag = "Nature3";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 3);
            }
            if (gameObject.tag == "City1" || gameObject.tag == "City2" || gameObject.tag == "CityMax")
            {
                gameObject.tag = "City3";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 6);
            }
        }
        if (Health_Int >= UnitManager.HealthThreshold_1 && Health_Int < UnitManager.HealthThreshold_2)
        {
            if (gameObject.tag == "Nature1" || gameObject.tag == "Nature3" || gameObject.tag == "NatureMax")
            {
                gameObject.tag = "Nature2";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 2);
            }
            if (gameObject.tag == "City1" || gameObject.tag == "City3" || gameObject.tag == "CityMax")
            {
                gameObject.tag = "City2";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 5);
            }
        }
        // Below the first threshold, Max tiles also fall straight back to level 1.
        if (Health_Int < UnitManager.HealthThreshold_1)
        {
            if (gameObject.tag == "Nature2" || gameObject.tag == "Nature3" || gameObject.tag == "NatureMax")
            {
                gameObject.tag = "Nature1";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 1);
            }

            if (gameObject.tag == "City2" || gameObject.tag == "City3" || gameObject.tag == "CityMax")
            {
                gameObject.tag = "City1";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 4);
            }
        }
    }
    /// <summary>
    /// Moves the tag one step along its side's chain. From level 3 the tag becomes CityMax or
    /// NatureMax, but the index passed stays 6 or 3. Any other tag matches no case and is left
    /// unchanged.
    /// </summary>
    void Upgrade()
    {
        switch (gameObject.tag)
        {
            case "City1":
                gameObject.tag = "City2";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 5);
                break;
            case "City2":
                gameObject.tag = "City3";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 6);
                break;
            case "City3":
                gameObject.tag = "CityMax";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 6);
                break;
            case "Nature1":
                gameObject.tag = "Nature2";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 2);
                break;
            case "Nature2":
                gameObject.tag = "Nature3";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 3);
                break;
            case "Nature3":
                gameObject.tag = "NatureMax";
                GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 3);
                break;
        }
    }
}
