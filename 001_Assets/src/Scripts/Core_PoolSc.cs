/*
 * Pools tile instances. LoadTileDatabase makes one inactive instance of each prefab. FetchTile
 * picks a random free instance of the requested kind, or instantiates a random prefab when none is
 * free. ReturnTile deactivates a tile and makes it free again.
 */
using System.Collections.Generic;
using UnityEngine;

// The tile set (prefabs with Tile and Core_TileSetOptionsSc) and the pool of their instances.
public class Core_PoolSc : MonoBehaviour
{
    public Transform[] StraightTiles;
    public Transform[] ForkTiles;
    List<Tile> Free = new List<Tile>();

    public void LoadTileDatabase()
    {
        foreach (Transform p in StraightTiles) ReturnTile(Make(p, false));
        foreach (Transform p in ForkTiles) ReturnTile(Make(p, true));
    }

    Tile Make(Transform prefab, bool fork)
    {
        Transform t = (Transform)Instantiate(prefab);
        t.parent = transform;
        t.name = prefab.name;
        Tile tile = (Tile)t.GetComponent(typeof(Tile));
        // FetchTile matches on Fork, and the generator advances NextPath by this Length.
        tile.Fork = fork;
        tile.Length = ((Core_TileSetOptionsSc)t.GetComponent(typeof(Core_TileSetOptionsSc))).Length;
        return tile;
    }

    public Tile FetchTile(bool fork)
    {
        List<Tile> match = Free.FindAll(t => t.Fork == fork);
        if (match.Count == 0)
        {
            Transform[] set = fork ? ForkTiles : StraightTiles;
            return Make(set[Random.Range(0, set.Length)], fork);
        }
        Tile tile = match[Random.Range(0, match.Count)];
        // Removing the tile keeps it from being handed out twice until it is returned.
        Free.Remove(tile);
        return tile;
    }

    public void ReturnTile(Tile tile)
    {
        tile.gameObject.SetActive(false);
        // A tile returned twice would sit twice in Free, so it could be fetched twice.
        Free.Add(tile);
    }
}
