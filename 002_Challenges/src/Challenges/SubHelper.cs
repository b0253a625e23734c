using System.Collections.Generic;
using ChallengeCheckers;

// Run data summed per sub-task condition, one record per task cell.
public class SubHelper
{
    public Dictionary<SubTask.Type, CheckerData[]> subData = new Dictionary<SubTask.Type, CheckerData[]>();

    public SubHelper()
    {
        // Every type below TYPE_END gets three slots; TYPE_END itself gets none.
        for (SubTask.Type t = 0; t < SubTask.Type.TYPE_END; t++)
            subData[t] = new CheckerData[3];
    }
}
