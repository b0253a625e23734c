/*
 * Counts a soul shard as collected when it comes near the player during a run, and returns it to
 * the coin control when picked up or left behind.
 */
using UnityEngine;

// A soul shard (Core_CoinControlSc.ShardPref): collected near the player for the shard objectives.
public class Core_SoulShardSc : MonoBehaviour
{
    public float DropBehind = 1f;

    void Update()
    {
        if (!GameInfo.SessionInProgress) return;
        Vector3 d = GameInfo.PlayerT.position - transform.position;
        // Only horizontal distance counts, so the shard's height does not matter.
        d.y = 0;
        if (d.magnitude < GameInfo.Coin_PickUpDistance)
        {
            // Adds to the saved count immediately, not at the end of the run.
            PlayerPrefs.SetInt("Obj SoulShards", PlayerPrefs.GetInt("Obj SoulShards") + 1);
            GameInfo.CoinControl.ReturnShard(gameObject);
        }
        else if (GameInfo.PlayerT.InverseTransformPoint(transform.position).z < -DropBehind)
            GameInfo.CoinControl.ReturnShard(gameObject);
    }
}
