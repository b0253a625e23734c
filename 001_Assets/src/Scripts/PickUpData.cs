using System;
using UnityEngine;

// A pick-up (or the soul value, the multiplier, the gem reward) that rises in level.
[Serializable]
public class PickUpData
{
    public string Name = "";
    public string Texture = "";
    public string[] LevelDiscr = new string[0];
    public int[] Power = new int[] { 1 };
    public int CurrentLevel;

    public string GetTexture()
    {
        return Texture;
    }

    // The level for the status badge and the reward ticket alike.
    public int GetLevel(bool status = false)
    {
        return CurrentLevel;
    }

    public int GetPower()
    {
        return Power[Mathf.Min(CurrentLevel, Power.Length - 1)];
    }
}
