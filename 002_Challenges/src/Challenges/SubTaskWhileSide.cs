/*
 * A coin flip picks the side, -1 or +1.
 */
using System.Collections.Generic;

// value: runningSide, -1 = left, +1 = right.
public class SubTaskWhileSide : SubTask
{
    public SubTaskWhileSide(List<SubTask> list, string name, string message, Type type, float chance, bool hasValue)
        : base(list, name, message, type, chance, hasValue)
    {
    }

    public override void MakeRandomValue(int diff)
    {
        // Range(0, 2) yields 0 or 1.
        value = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
    }

    protected override string ValueName()
    {
        // Any negative value is named left and anything else right.
        return value < 0 ? "left" : "right";
    }
}
