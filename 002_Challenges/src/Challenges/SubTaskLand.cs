/*
 * Its value is a biome number, and ValueName turns it into the land's name.
 */
using System.Collections.Generic;

// value: biome number, 1 = starting land, 2 = Mountain, 3 = Lava, 4 = Snow.
public class SubTaskLand : SubTask
{
    static readonly string[] lands = { "", "Forest", "Mountain", "Lava", "Snow" };

    public SubTaskLand(List<SubTask> list, string name, string message, Type type, float chance, bool hasValue)
        : base(list, name, message, type, chance, hasValue)
    {
    }

    public override void MakeRandomValue(int diff)
    {
        // Range excludes its upper bound, so the value is 1 to 4; the empty slot 0 is never
        // picked.
        value = UnityEngine.Random.Range(1, lands.Length);
    }

    protected override string ValueName()
    {
        return lands[value];
    }
}
