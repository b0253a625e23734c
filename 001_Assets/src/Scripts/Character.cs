/*
 * Holds one playable character's data: name, bought flag, boost power and slots, store references
 * and price.
 */
using System;

[Serializable]
public class Character
{
    public string Name = "";
    public bool Bought;
    public BoostPower BoostPower;
    public int BoostSlots;
    public string AndroidInAppRefrence = "";
    public string InAppRefrence = "";
    public CharacterPriceType PriceType;
    public int Price;
}
