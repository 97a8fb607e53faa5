/*
 * Turns left clicks into moves during a turn: a first click picks a source tile owned by the
 * current player, and a second click on one of its neighbors resolves the move. Player 1 owns
 * City-tagged tiles, player 2 owns Nature-tagged ones, and tiles tagged Tile are neutral. Every
 * move takes half the source's rounded health: a same-side move hands it to the target, an attack
 * subtracts it from both and captures the target at 0.9 or below, and a move onto a neutral tile
 * claims it. Tile indices are parsed from object names and passed to changeLevelofTile on Center's
 * Instantiate, which switches the tile's active slot.
 */
using System.Collections.Generic;
using UnityEngine;

/* Handles; Input */
public class Controls : MonoBehaviour
{
    /// <summary>
    /// Source tile kept between the two clicks, and the object whose highlight is cleared on the
    /// next click or when the turn ends.
    /// </summary>
    public GameObject LastSelected;
    /// <summary>
    /// True after a valid source was picked; the next raycast hit is then treated as the target.
    /// </summary>
    private bool SourceSelected;
    AudioSource audioData;
    int sourceIndex;
    int targetIndex;
    /// <summary>
    /// Capture counters read by OverallScoreManager; a capture raises the capturer's counter and
    /// lowers the other's, so either can fall below zero.
    /// </summary>
    public int CounterPlayer1;
    public int CounterPlayer2;


    // Start is called before the first frame update
    void Start()
    {
        SourceSelected = false;
        audioData = GetComponent<AudioSource>();
        CounterPlayer1 = 0;
        CounterPlayer2 = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            {
                // The click sound plays for every left click, also during the pause between turns.
                audioData.Play(0);

            // RoundTimeCounter is true only during a turn, so clicks in the pause just play the
            // sound.
            if (gameObject.GetComponent<RoundManager>().RoundTimeCounter)
                {
                    // The previous highlight is cleared before the raycast, so a second click
                    // always ends the source's highlight even if it hits nothing.
                    if (LastSelected != null)
                    {
                        LastSelected.GetComponent<TileActivate>().SetInactive();
                    }

                    RaycastHit hit;
                    // A miss within 100 units changes nothing, and a pending source stays selected
                    // for the next click.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f))
                    {
                        if (SourceSelected == true)
                        {

                            // Names have the form Tile N, as set by Instantiate.NewInstance;
                            // Remove(0, 5) leaves the number, so Tile 42 gives 42, and any other
                            // name makes int.Parse throw.
                            sourceIndex = int.Parse(LastSelected.gameObject.name.Remove(0, 5));
                            targetIndex = int.Parse(hit.transform.gameObject.name.Remove(0, 5));


                            // Neighborhood comes from the trigger contacts gathered in
                            // Tile.neighbors.
                            if (LastSelected.gameObject.GetComponent<Tile>().neighbors.Contains(hit.transform.gameObject))
                            {
                                // Since && binds tighter than ||, this reads as City to City or
                                // Nature to Nature.
                                if (((LastSelected.gameObject.tag == "City1") || (LastSelected.gameObject.tag == "City2") || (LastSelected.gameObject.tag == "City3") || (LastSelected.gameObject.tag == "CityMax"))
                                    && ((hit.transform.gameObject.tag == "City1") || (hit.transform.gameObject.tag == "City2") || (hit.transform.gameObject.tag == "City3") || (hit.transform.gameObject.tag == "CityMax"))
                                    ||
                                     ((LastSelected.gameObject.tag == "Nature1") || (LastSelected.gameObject.tag == "Nature2") || (LastSelected.gameObject.tag == "Nature3") || (LastSelected.gameObject.tag == "NatureMax"))
                                     && ((hit.transform.gameObject.tag == "Nature1") || (hit.transform.gameObject.tag == "Nature2") || (hit.transform.gameObject.tag == "Nature3") || (hit.transform.gameObject.tag == "NatureMax"))
                                    )
                                {
                                    // Health is rounded before integer division: 7.4 rounds to 7
                                    // and 7 / 2 gives 3, so the source keeps 4.4 and the target
                                    // gains 3.
                                    int moveValue = Mathf.RoundToInt(LastSelected.gameObject.GetComponent<TileHealthManager>().Health) / 2;

                                    LastSelected.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;
                                    hit.transform.gameObject.GetComponent<TileHealthManager>().Health += moveValue;
                                    // Both Health values are written before either CheckTileLevel
                                    // runs.
                                    LastSelected.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                    hit.transform.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();


                                }


                                // This and the following tag tests are separate ifs, read after
                                // the CheckTileLevel calls above.
                                if ((LastSelected.gameObject.tag == "City1") || (LastSelected.gameObject.tag == "City2") || (LastSelected.gameObject.tag == "City3") || (LastSelected.gameObject.tag == "CityMax"))
                                {
                                    if ((hit.transform.gameObject.tag == "Nature1") || (hit.transform.gameObject.tag == "Nature2") || (hit.transform.gameObject.tag == "Nature3") || (hit.transform.gameObject.tag == "NatureMax")
                                        )
                                    {
                                        // An attack costs both tiles the same amount: source 8
                                        // loses 4, and a target at 3 drops to -1, giving rest 1
                                        // and a capture.
                                        int moveValue = Mathf.RoundToInt(LastSelected.gameObject.GetComponent<TileHealthManager>().Health) / 2;

                                        LastSelected.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;
                                        // Unlike a same-side move, the target's Health is reduced,
                                        // not increased.
                                        hit.transform.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;
                                        // Change tile objects when health becomes zero
                                        int rest = Mathf.RoundToInt(Mathf.Abs(hit.transform.gameObject.GetComponent<TileHealthManager>().Health));
                                        Debug.Log(rest);
                                        // At 0.9 or below, the target is captured and becomes City
                                        // level 1 (slot 4) with rest, the absolute leftover.
                                        if (
                                            hit.transform.gameObject.GetComponent<TileHealthManager>().Health <= 0.9)
                                        {
                                            // changeLevelofTile moves the summed health of all
                                            // seven slots, rest among them, into slot 4 and zeroes
                                            // the others. hit then refers to an inactive object, so
                                            // it gets no level check.
                                            hit.transform.gameObject.GetComponent<TileHealthManager>().Health = rest;
                                            GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 4);
                                            // A city capture counts for player 1 and against
                                            // player 2.
                                            CounterPlayer1++;
                                            CounterPlayer2--; 
                                        }
                                        else
                                            hit.transform.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                        // The attacker is checked in both branches, after the
                                        // target has been handled.
                                        LastSelected.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();


                                    }

                                }

                                // Mirror of the city attack: a captured city becomes Nature level
                                // 1 and the counters move the other way.
                                if ((LastSelected.gameObject.tag == "Nature1") || (LastSelected.gameObject.tag == "Nature2") || (LastSelected.gameObject.tag == "Nature3") || (LastSelected.gameObject.tag == "NatureMax"))
                                {
                                    if ((hit.transform.gameObject.tag == "City1") || (hit.transform.gameObject.tag == "City2") || (hit.transform.gameObject.tag == "City3") || (hit.transform.gameObject.tag == "CityMax")
                                        )
                                    {

                                        int moveValue = Mathf.RoundToInt(LastSelected.gameObject.GetComponent<TileHealthManager>().Health) / 2;

                                        LastSelected.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;
                                        hit.transform.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;

                                        // For example, a target at 2.3 hit for 3 ends at -0.7, so
                                        // rest is 1 and the target is captured.
                                        int rest = Mathf.RoundToInt(Mathf.Abs(hit.transform.gameObject.GetComponent<TileHealthManager>().Health));
                                        Debug.Log(rest);
                                        if (
                                            hit.transform.gameObject.GetComponent<TileHealthManager>().Health <= 0.9)
                                        {
                                            hit.transform.gameObject.GetComponent<TileHealthManager>().Health = rest;
                                            // Slot 1 is Nature level 1 in Instantiate's slot
                                            // order.
                                            GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 1);
                                            CounterPlayer1--;
                                            CounterPlayer2++;
                                        }
                                        else
                                            hit.transform.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                        LastSelected.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();


                                    }

                                }

                                if ((LastSelected.gameObject.tag == "City1") || (LastSelected.gameObject.tag == "City2") || (LastSelected.gameObject.tag == "City3") || (LastSelected.gameObject.tag == "CityMax"))
                                {
                                    // The tag Tile is not set by NewInstance, so neutral slot 0
                                    // carries it from the Tiles_Neutral prefab.
                                    if ((hit.transform.gameObject.tag == "Tile")
                                        )
                                    {

                                        int moveValue = Mathf.RoundToInt(LastSelected.gameObject.GetComponent<TileHealthManager>().Health) / 2;

                                        LastSelected.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;
                                        hit.transform.gameObject.GetComponent<TileHealthManager>().Health += moveValue;
                                        LastSelected.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                        hit.transform.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                        // Runs after the target's CheckTileLevel and pools all
                                        // seven slots' health into City level 1 (slot 4); claiming
                                        // a neutral tile changes no counter.
                                        GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 4);
                                    }

                                }

                                if ((LastSelected.gameObject.tag == "Nature1") || (LastSelected.gameObject.tag == "Nature2") || (LastSelected.gameObject.tag == "Nature3") || (LastSelected.gameObject.tag == "NatureMax")
                                    )
                                {
                                    if ((hit.transform.gameObject.tag == "Tile")
                                        )
                                    {

                                        // Same split as a city claim: with an odd rounded health
                                        // the source keeps the larger half, so 7 gives 3 and keeps
                                        // 4.
                                        int moveValue = Mathf.RoundToInt(LastSelected.gameObject.GetComponent<TileHealthManager>().Health) / 2;

                                        LastSelected.gameObject.GetComponent<TileHealthManager>().Health -= moveValue;
                                        hit.transform.gameObject.GetComponent<TileHealthManager>().Health += moveValue;
                                        LastSelected.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                        hit.transform.gameObject.GetComponent<TileHealthManager>().CheckTileLevel();
                                        // Nature claims a neutral tile as Nature level 1 (slot 1).
                                        GameObject.Find("Center").GetComponent<Instantiate>().changeLevelofTile(targetIndex, 1);

                                    }

                                }
                            }
                            else
                            {
                                // A non-neighbor target only clears the source's highlight; no
                                // health moves.
                                Debug.Log("Illegal Selection");
                                LastSelected.gameObject.GetComponent<TileActivate>().SetInactive();
                            }
                            // Any second click that hits something ends the selection, whether or
                            // not a move happened, so the next click picks a new source.
                            SourceSelected = false;
                        }
                        else
                        {
                            // A first click on a tile of the other side, or on a neutral tile, is
                            // ignored and leaves SourceSelected false.
                            int player = gameObject.GetComponent<RoundManager>().player;
                            string tag = hit.transform.gameObject.tag;
                            if (player == 1)
                            {
                                if ((tag == "City1") || (tag == "City2") || (tag == "City3") || (tag == "CityMax"))
                                {
                                    // Only the current player's own tiles can become the source:
                                    // City tags for player 1, Nature tags for player 2.
                                    hit.transform.gameObject.GetComponent<TileActivate>().SetActive();
                                    LastSelected = hit.transform.gameObject;
                                    SourceSelected = true;
                                }
                            }
                            if (player == 2)
                            {
                                if ((tag == "Nature1") || (tag == "Nature2") || (tag == "Nature3") || (tag == "NatureMax"))
                                {
                                    hit.transform.gameObject.GetComponent<TileActivate>().SetActive();
                                    LastSelected = hit.transform.gameObject;
                                    SourceSelected = true;
                                }
                            }

                        }
                    }
                }
            }
        
        // Once the turn ends, the highlight and the selection are cleared on every frame of the
        // pause, so the next player starts by picking a source.
        if (!gameObject.GetComponent<RoundManager>().RoundTimeCounter && LastSelected != null)
        {
            LastSelected.GetComponent<TileActivate>().SetInactive();
            SourceSelected = false;
        }
    }

        

}
