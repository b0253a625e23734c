/*
 * Keeps tiles from the pool placed ahead of the runner's PathDist, and returns them once they are
 * behind. After a random run of straights it places a fork and stops laying tiles until TakeFork
 * clears Fork. It then continues from the fork's end on the new heading. Each tile placed is
 * passed to the coin control with a lane.
 */
using System.Collections.Generic;
using UnityEngine;

// Lays tiles ahead of the runner along its path, stops at a fork until the runner turns, removes tiles behind.
public class Core_GeneratorSc : MonoBehaviour
{
    public float AheadDistance = 8f;
    public float BehindDistance = 2f;
    public int MinStraight = 3;
    public int MaxStraight = 7;
    public float MountainAt = 500f;
    public float LavaAt = 1500f;
    public float SnowAt = 3000f;
    public Vector3 Origin;
    public Tile Fork;
    List<Tile> Placed = new List<Tile>();
    Vector3 NextPos;
    float NextPath;
    int Heading;
    int Straights;
    int Lane = 1;
    bool Active;
    Core_SesStatControlSc SST;

    // Heading 0..3 = +Z, +X, -Z, -X (each a 90 degree right turn).
    public static Vector3 Dir(int heading)
    {
        // Heading 0 maps to +Z, 1 to +X, 2 to -Z and 3 to -X; the modulo lets callers pass Heading
        // + 1.
        heading = heading % 4;
        return new Vector3(heading == 1 ? 1 : heading == 3 ? -1 : 0, 0, heading == 0 ? 1 : heading == 2 ? -1 : 0);
    }

    public void ActivateGen()
    {
        SST = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        Origin = NextPos = SST.transform.position;
        NextPath = 0;
        Heading = 0;
        // Random.Range with ints excludes the max, so the +1 lets MaxStraight itself be chosen.
        Straights = Random.Range(MinStraight, MaxStraight + 1);
        Active = true;
        Fill(0);
    }

    public void DeactivateGen()
    {
        Active = false;
        Fork = null;
        foreach (Tile t in Placed) GameInfo.Pool.ReturnTile(t);
        Placed.Clear();
        Core_CoinControlSc coins = GameInfo.CoinControl;
        coins.ReturnAllCoins();
        foreach (Transform c in coins.transform)
            if (c.gameObject.active && c.GetComponent(typeof(Core_SoulShardSc))) coins.ReturnShard(c.gameObject);
        coins.PickUpM.gameObject.SetActive(false);
    }

    // The runner took the fork: 1 = left, 2 = right.
    public void TakeFork(int dir)
    {
        // Applies the same rotation as the runner's Turn, so both headings stay equal.
        Heading = (Heading + (dir == 1 ? 3 : 1)) % 4;
        Fork = null;
        Straights = Random.Range(MinStraight, MaxStraight + 1);
        GameInfo.CoinControl.SelectSpin(dir);
    }

    void Update()
    {
        if (!Active || Time.deltaTime <= 0) return;
        float run = GameInfo.PlayerSc.PathDist;
        Fill(run);
        // Placed is in path order, so checking only the front is enough. A tile is removed once
        // its end is more than BehindDistance behind the runner.
        while (Placed.Count > 0 && Placed[0].PathStart + Placed[0].Length < run - BehindDistance)
        {
            GameInfo.Pool.ReturnTile(Placed[0]);
            Placed.RemoveAt(0);
        }
        float d = SST.Distance;
        // Example: at 1600 m the biome is 3, since this is above LavaAt but not SnowAt. The Reach
        // flags are only ever set here.
        SST.CurrentBiome = d > SnowAt ? 4 : d > LavaAt ? 3 : d > MountainAt ? 2 : 1;
        if (SST.CurrentBiome >= 2) SST.ReachMountain = true;
        if (SST.CurrentBiome >= 3) SST.ReachLava = true;
        if (SST.CurrentBiome >= 4) SST.ReachSnow = true;
    }

    void Fill(float run)
    {
        while (Fork == null && NextPath < run + AheadDistance)
        {
            // Post-decrement: with Straights = 3, three straights are placed, and the fourth tile
            // is the fork.
            bool fork = Straights-- <= 0;
            Tile t = GameInfo.Pool.FetchTile(fork);
            t.Place(NextPos, Heading, NextPath);
            Placed.Add(t);
            NextPos = t.EndPos;
            NextPath += t.Length;
            if (fork) Fork = t;
            // Values 7 to 9 out of 0 to 9 give a 30% chance of a new random lane.
            if (Random.Range(0, 10) > 6) Lane = Random.Range(0, 4);
            // Lane value 3 is replaced by 4, so the lanes passed on are 0, 1, 2 or 4.
            if (Lane == 3) Lane = 4;
            GameInfo.CoinControl.ProcessTile(t, Lane);
        }
    }
}
