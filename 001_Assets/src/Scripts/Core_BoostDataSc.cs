using System.Collections.Generic;
using UnityEngine;

// Boost and pick-up tables (set in the inspector); pick-up levels persist in PlayerPrefs.
// PickUpData: 0..3 = Magnet/Shield/SuperRun/BoostBonus, 4 = soul value, 5 = score multiplier.
// Boost k (k >= 1) is available once the boost level is above k.
public class Core_BoostDataSc : MonoBehaviour
{
    public BoostDataList BoostData = new BoostDataList();
    public PickUpData[] PickUpData = new PickUpData[0];
    public PickUpData GemRewardData = new PickUpData();
    private Core_LevelControlSc LC;

    void Awake()
    {
        for (int i = 0; i < PickUpData.Length; i++)
            PickUpData[i].CurrentLevel = PlayerPrefs.GetInt("PickUp_Level" + i);
    }

    public void SaveLevels()
    {
        for (int i = 0; i < PickUpData.Length; i++)
            PlayerPrefs.SetInt("PickUp_Level" + i, PickUpData[i].CurrentLevel);
    }

    int Boostlevel
    {
        get
        {
            if (LC == null)
                LC = GameObject.Find("SceneControl").GetComponent<Core_LevelControlSc>();
            return LC.Boostlevel;
        }
    }

    public int GetPickUpPower(int idx)
    {
        return PickUpData[idx].GetPower();
    }

    public List<BoostData> GetNextLevelBoost()
    {
        List<BoostData> list = new List<BoostData>();
        if (Boostlevel < BoostData.Count)
            list.Add(BoostData[Boostlevel]);
        return list;
    }

    // Index 0 is the "None" placeholder.
    public List<BoostData> GetAvailableBoost()
    {
        return BoostData.GetRange(0, Mathf.Min(Boostlevel, BoostData.Count));
    }

    public PickUpData GetPickUpData(PickUpType type)
    {
        return PickUpData[(int)type - 1];
    }

    public PickUpData GetCoinLevelData()
    {
        return PickUpData[4];
    }

    public PickUpData GetMultiplierData()
    {
        return PickUpData[5];
    }

    public PickUpData GetGemRewardData()
    {
        return GemRewardData;
    }
}
