using System.Collections.Generic;

// A condition under which a main task counts ("while jumping", "being on Lava land").
public class SubTask
{
    // Saved as int: keep the order.
    public enum Type
    {
        TYPE_SUB_RUN,
        TYPE_SUB_JUMP,
        TYPE_SUB_SLIDE,
        TYPE_SUB_TURN,
        TYPE_SUB_WHILE_GEM_MAGNET,
        TYPE_SUB_WHILE_GEM_SHILD,
        TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT,
        TYPE_SUB_WHILE_MONSTER,
        TYPE_SUB_WHILE_RUN_BY_SIDE,
        TYPE_SUB_WHYLE_LOCATION,
        TYPE_SUB_WHILE_CHARACTER,
        TYPE_SUB_ANIM_FORM,
        TYPE_SUB_ANY_ANIM_FORM,
        /// <summary>
        /// TYPE_END bounds loops over the types and is not a condition.
        /// </summary>
        TYPE_END
    }

    /// <summary>
    /// Stays -1 unless the sub-task was added to a list; then it is its position there.
    /// </summary>
    public int index = -1;
    public int value;
    public Type type;
    public int minDifficulty = -1;
    public int maxDifficulty = -1;
    public string message;
    public float chance;    // share of run time the condition holds
    public bool hasValue;

    public SubTask(List<SubTask> list, string name, string message, Type type, float chance, bool hasValue)
    {
        this.message = message;
        this.type = type;
        this.chance = chance;
        this.hasValue = hasValue;
        if (list != null)
        {
            list.Add(this);
            index = list.Count - 1;
        }
    }

    // A task's own sub-task: its value is the task's alone.
    public SubTask Copy()
    {
        // Shallow: value and index are per copy, while message is shared.
        return (SubTask)MemberwiseClone();
    }

    /// <summary>
    /// Empty here, so value stays 0 unless a subclass sets it.
    /// </summary>
    public virtual void MakeRandomValue(int diff)
    {
    }

    public string GetMessage()
    {
        // With hasValue, {0} in message takes ValueName(); without it, message is shown as is,
        // braces included.
        return hasValue ? string.Format(message, ValueName()) : message;
    }

    protected virtual string ValueName()
    {
        return value.ToString();
    }

    // Sub-types whose data the controller keeps per task cell.
    public static bool IsPerCell(Type t)
    {
        return t == Type.TYPE_SUB_ANIM_FORM || t == Type.TYPE_SUB_WHILE_CHARACTER || t == Type.TYPE_SUB_WHYLE_LOCATION || t == Type.TYPE_SUB_WHILE_RUN_BY_SIDE;
    }
}
