/*
 * Holds the per-level health thresholds and per-second regain rates that TileHealthManager reads.
 */
using UnityEngine;

public class UnitManager : MonoBehaviour
{
    public int HealthThreshold_1;
    public int HealthThreshold_2;
    public int HealthThreshold_3;
    public int HealthRegain_1;
    public int HealthRegain_2;
    public int HealthRegain_3;
}
