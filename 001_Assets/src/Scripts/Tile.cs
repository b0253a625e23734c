/*
 * Place activates the tile and turns it to face its heading. It also works out the end point from
 * Length and fills a new TileInfo from optional child markers: "PickUpSpawn", "SoulShardPos" and
 * "BirdPos".
 */
using UnityEngine;

// A road tile: starts at its position and runs Length along its heading. A fork tile ends the straight.
public class Tile : MonoBehaviour
{
    public PickUpMod PickUpMod = PickUpMod.PickUpAndCoins;
    public TileInfo TileInfo;
    public bool Fork;
    public float Length;
    public float PathStart;
    public Vector3 EndPos;

    public void Place(Vector3 pos, int heading, float pathStart)
    {
        gameObject.SetActive(true);
        transform.position = pos;
        // heading counts quarter turns about Y, so 1 gives 90 degrees and 2 gives 180.
        transform.eulerAngles = new Vector3(0, heading * 90, 0);
        PathStart = pathStart;
        Vector3 dir = Core_GeneratorSc.Dir(heading);
        // If Dir returns (0,0,1) and Length is 10, a tile placed at the origin ends at (0,0,10).
        EndPos = pos + dir * Length;
        // A new TileInfo on each Place, so nothing from an earlier placement carries over.
        TileInfo = new TileInfo();
        TileInfo.PickUpMod = PickUpMod;
        TileInfo.PickUpSpawn = transform.FindChild("PickUpSpawn");
        // Each flag follows whether its marker child exists.
        TileInfo.PickUp = TileInfo.PickUpSpawn != null;
        TileInfo.SoulShardPos = transform.FindChild("SoulShardPos");
        TileInfo.SoulShard = TileInfo.SoulShardPos != null;
        TileInfo.BirdPos = transform.FindChild("BirdPos");
        // Start, midpoint and end; the coin and side rails are left unset here.
        TileInfo.CurrentRails = new Vector3[] { pos, pos + dir * (Length * 0.5f), EndPos };
    }
}
