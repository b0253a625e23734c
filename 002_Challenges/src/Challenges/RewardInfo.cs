public class RewardInfo
{
    // Saved as int: keep the order.
    public enum Type
    {
        REWARD_BoostLevel,
        REWARD_PickUp,
        REWARD_Multiplier,
        REWARD_CollectedSoulValue,
        REWARD_Gems
    }

    public Type type;
    public int value;   // which item (PickUpType for pick-ups)
    public int power;   // how much (levels, gem count)

    public RewardInfo(Type type, int value, int power)
    {
        this.type = type;
        this.value = value;
        this.power = power;
    }
}
