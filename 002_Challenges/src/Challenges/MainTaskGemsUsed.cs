using System.Collections.Generic;
using UnityEngine;

// "Boost your beast with {0} gems"; counting lives in MainTask (TASK_GEMS_USE), as live tasks are plain copies.
public class MainTaskGemsUsed : MainTask
{
    /// <summary>
    /// Passes every argument through unchanged; it adds no state or behaviour.
    /// </summary>
    public MainTaskGemsUsed(List<MainTask> list, string name, string message, float baseLimit, AnimationCurve growFactor, float chance, CompareType compare, Type type, SubTask.Type[] ignoredSubTasks)
        : base(list, name, message, baseLimit, growFactor, chance, compare, type, ignoredSubTasks)
    {
    }
}
