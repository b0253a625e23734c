// A level's challenge: three tasks and the rewards for finishing them.
public class Challenge
{
    // Difficulty at which the grow curves reach time 1.
    public const float LVL_TO_GROWFACTOR = 100f;

    public int difficulty;
    public MainTask task1;
    public MainTask task2;
    public MainTask task3;
    public MainTask[] tasks;
    public RewardInfo[] rewards;

    /// <summary>
    /// Builds an empty three-slot tasks array, leaves task1 to task3 null and builds no limits.
    /// </summary>
    public Challenge(int diff, RewardInfo[] rewards)
    {
        difficulty = diff;
        this.rewards = rewards;
        tasks = new MainTask[3];
    }

    public Challenge(int diff, MainTask t1, MainTask t2, MainTask t3, RewardInfo[] rewards)
        : this(diff, rewards)
    {
        task1 = t1;
        task2 = t2;
        task3 = t3;
        tasks = new MainTask[] { t1, t2, t3 };
        // A task whose limit was already built keeps it, so passing the same task to two
        // challenges scales it by the first difficulty only.
        foreach (MainTask t in tasks)
            if (t != null && !t.isLimmitBuilded)
                t.BuildLimmit(diff);
    }

    public void UpdateTmpData()
    {
        // Null slots are skipped, so a challenge made with the short constructor does nothing
        // here.
        foreach (MainTask t in tasks)
            if (t != null) t.UpdateTmpData();
    }

    public void ClearTmpData()
    {
        foreach (MainTask t in tasks)
            if (t != null) t.ClearTmpData();
    }
}
