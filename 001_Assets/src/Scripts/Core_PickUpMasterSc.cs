/*
 * Arms the single road pick-up with PrepereSpawn, then each frame of a run collects it when the
 * player is within pick-up distance, or hides it once the player has passed it by more than
 * DropBehind; collecting applies its effect for a time that grows with its level.
 */
using UnityEngine;

// The one pick-up on the road (Core_CoinControlSc.PickUpM): armed by PrepereSpawn, placed by ProcessTile.
public class Core_PickUpMasterSc : MonoBehaviour
{
    public PickUpType Type;
    public float Duration = 6f;
    public float DurationPerLevel = 2f;
    public float DropBehind = 1f;

    /// <summary>
    /// For None it returns false and keeps the previous Type.
    /// </summary>
    public bool PrepereSpawn(int idx)
    {
        if ((PickUpType)idx == PickUpType.None) return false;
        Type = (PickUpType)idx;
        return true;
    }

    void Update()
    {
        if (!GameInfo.SessionInProgress) return;
        Vector3 d = GameInfo.PlayerT.position - transform.position;
        // Only horizontal distance counts, so a difference in height does not stop collection.
        d.y = 0;
        if (d.magnitude < GameInfo.Coin_PickUpDistance) Collect();
        else if (GameInfo.PlayerT.InverseTransformPoint(transform.position).z < -DropBehind) gameObject.SetActive(false);
    }

    void Collect()
    {
        Core_BoostDataSc bd = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        // With Duration 6, DurationPerLevel 2 and level 3, the effect lasts 6 + 2 × 3 = 12
        // seconds; BoostBonus ignores this and adds one charge.
        float t = Duration + DurationPerLevel * bd.GetPickUpData(Type).CurrentLevel;
        Core_CharacterControllerSc cc = GameInfo.PlayerSc;
        ((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).PickupsCollected++;
        switch (Type)
        {
            case PickUpType.Magnet: cc.Boost_AddMagnet(t); break;
            case PickUpType.Shield: cc.Boost_AddShield(t); break;
            case PickUpType.SuperRun: cc.Boost_AddInviRun(t); break;
            case PickUpType.BoostBonus: cc.BoostCharges++; break;
        }
        gameObject.SetActive(false);
    }
}
