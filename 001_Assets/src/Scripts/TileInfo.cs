using System;
using UnityEngine;

// What a placed tile offers to coins, pick-ups, shards and birds (filled by Tile.Place).
[Serializable]
public class TileInfo
{
    public bool PickUp;
    public PickUpMod PickUpMod;
    public Transform PickUpSpawn;
    public bool SoulShard;
    public Transform SoulShardPos;
    public Transform BirdPos;
    public int Branch = 1;
    public Vector3[] CurrentCoinRails;
    public Vector3[] CurrentRails;
    public Vector3[] CurrentRails_SubR;
    public Vector3[] CurrentRails_SubL;
}
