/*
 * Keeps bird objects to perch on tiles. While a run is on, Update sets PendingBirds to 1 once
 * every BirdRate seconds. FetchBird then places a pooled or new bird at the given tile's BirdPos
 * and lowers the count. ReturnAllBirds hides every perched bird and puts it back in the pool.
 */
using System.Collections.Generic;
using UnityEngine;

// Birds perched on tiles (TileInfo.BirdPos): one is asked for every BirdRate seconds of a run.
public class BirdPoolSc : MonoBehaviour
{
    public Transform BirdPref;
    public float BirdRate = 15f;
    public int PendingBirds;
    List<Transform> Pool = new List<Transform>();
    List<Transform> Perched = new List<Transform>();
    float Timer;

    public void FetchBird(Tile tile)
    {
        Transform b;
        // Reuses the oldest pooled bird first and only instantiates when the pool is empty; new
        // birds are parented under this object.
        if (Pool.Count > 0) { b = Pool[0]; Pool.RemoveAt(0); b.gameObject.SetActive(true); }
        else { b = (Transform)Instantiate(BirdPref); b.parent = transform; }
        b.position = tile.TileInfo.BirdPos.position;
        Perched.Add(b);
        PendingBirds--;
    }

    public void ReturnAllBirds()
    {
        foreach (Transform b in Perched)
        {
            b.gameObject.SetActive(false);
            Pool.Add(b);
        }
        Perched.Clear();
    }

    void Update()
    {
        if (!GameInfo.SessionInProgress) return;
        Timer += Time.deltaTime;
        // This sets the count rather than adding to it, so at most one bird is pending however
        // long none is fetched.
        if (Timer > BirdRate) { Timer = 0; PendingBirds = 1; }
    }
}
