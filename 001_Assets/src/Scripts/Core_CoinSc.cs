/*
 * Runs one soul coin. The mesh spins every frame. During a run, the coin is collected within
 * Coin_PickUpDistance of a point just above the player. While GameInfo.Coin_BoostMagnet is
 * positive, coins within MagnetRange are pulled toward the player at MagnetSpeed, with no
 * overshoot. A coin that falls more than DropBehind behind the player goes back to the pool.
 */
using UnityEngine;

// A soul coin: spins, is collected near the player (pulled in by the magnet), then goes back to the pool.
public class Core_CoinSc : MonoBehaviour
{
    public Transform MyMesh;
    public float RotSpeed;
    public Vector3 MyLastPos;
    public float MagnetRange = 1f;
    public float MagnetSpeed = 3f;
    public float DropBehind = 1f;
    /// <summary>
    /// Souls added on pickup; SetLevel sets it.
    /// </summary>
    int Value = 1;
    /// <summary>
    /// A negative value means not collected yet; from 0 it counts the collect animation.
    /// </summary>
    float AnimT = -1;
    Core_SesStatControlSc SST;

    public void SetLevel(int lvl)
    {
        Value = lvl;
        AnimT = -1;
        transform.localScale = new Vector3(1, 1, 1);
        // Mesh scale is 1 + 0.25 * (lvl - 1), so level 3 coins are drawn at 1.5x.
        MyMesh.localScale = new Vector3(1, 1, 1) * (1 + 0.25f * (lvl - 1));
    }

    void Update()
    {
        float dt = Time.deltaTime;
        Vector3 e = MyMesh.localEulerAngles;
        e.y += RotSpeed * dt;
        MyMesh.localEulerAngles = e;
        if (!GameInfo.SessionInProgress) return;
        // Points toward a spot 0.15 above the player's origin.
        Vector3 d = GameInfo.PlayerT.position + new Vector3(0, 0.15f, 0) - transform.position;
        if (AnimT >= 0)
        {
            // collected: fly into the player and shrink for Coin_AnimTime
            AnimT += dt;
            if (AnimT >= GameInfo.Coin_AnimTime) { GameInfo.CoinControl.ReturnCoin(this); return; }
            // Each frame covers a dt * 10 share of the remaining gap, and shrinks the coin to zero
            // over Coin_AnimTime.
            transform.position = transform.position + d * Mathf.Clamp01(dt * 10);
            transform.localScale = new Vector3(1, 1, 1) * (1 - AnimT / GameInfo.Coin_AnimTime);
        }
        else if (d.magnitude < GameInfo.Coin_PickUpDistance)
        {
            if (!SST) SST = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
            SST.Souls += Value;
            SST.SoulFrame += Value;
            // Starting the animation stops further pickups, so each coin is counted only once.
            AnimT = 0;
        }
        else if (GameInfo.Coin_BoostMagnet > 0 && d.magnitude < MagnetRange)
            transform.position = transform.position + d * Mathf.Clamp01(MagnetSpeed * dt / d.magnitude);
        else if (GameInfo.PlayerT.InverseTransformPoint(transform.position).z < -DropBehind)
            GameInfo.CoinControl.ReturnCoin(this);
    }
}
