/// <summary>
/// How a task's counter meets its limit; the one kind is reaching or passing it.
/// </summary>
public enum CompareType
{
    COMPARE_GREATER
}
