using UnityEngine;

// The three tasks of the level being played for (PlayerLevel + 1), and the end-of-run bookkeeping.
public class Core_ObjectiveTrackerSc : MonoBehaviour
{
    private Core_LevelControlSc LC;

    MainTask[] Tasks()
    {
        if (LC == null)
            LC = GameObject.Find("SceneControl").GetComponent<Core_LevelControlSc>();
        return LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks;
    }

    // After each run: level up when all tasks are done, else commit the run
    // (totals kept, per-run counts restart); then drop what is left of the run.
    public void UpdateProgress()
    {
        if (GetProgress() == 3)
            LC.CalculateLevel();
        else
            Singleton<ChallengeController>.Instance.UpdateAndClearData(LC.PlayerLevel + 1);
        Singleton<ChallengeController>.Instance.ClearTmpData();
    }

    public bool GetObjectiveStatus(int i)
    {
        return Tasks()[i].isCompleted;
    }

    public MainTask GetCurrentObjective(int i)
    {
        return Tasks()[i];
    }

    public int GetProgress()
    {
        int done = 0;
        foreach (MainTask task in Tasks())
            if (task.isCompleted)
                done++;
        return done;
    }
}
