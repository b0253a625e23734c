using System;

// One buyable boost; element k of Core_BoostDataSc.BoostData belongs to (BoostPower)k.
[Serializable]
public class BoostData
{
    public string Name = "";
    public string Discrition = "";
    public string RewardDiscrition = "";
    public string BoostTexture = "";
    public BoostPower BoostPower;
    public int Price;
    public bool GemPrice;
}
