/*
 * Each test builds the keyboard scene with a fixed random seed, takes the ChallengeController
 * singleton and asks it for the challenge of a level. Runs are simulated without engine frames.
 * Frame packs one snapshot of souls, distance, land and animal form into CheckerData and hands it
 * to UpdateChallange, and UpdateAndClearData closes a run. The tests then read task counters,
 * progress, completion, messages and rewards. Play.Relaunch checks that a challenge and its
 * progress come back from the saved prefs.
 */
using System.Linq;
using ChallengeCheckers;
using UnityEngine;
using Xunit;

// Level challenges (ChallengeController and its tasks in the host's scene): building, counting, completion, messages, saving.
public class ChallengeTests
{
    static ChallengeController Controller()
    {
        // Seeding before the build keeps the random task draws the same on every test run, so the
        // expected messages and counts stay stable.
        UnityEngine.Random.seed = 7;
        Scene.Build("keyboard");
        return Singleton<ChallengeController>.Instance;
    }

    /// <summary>
    /// Only these four fields differ from the empty snapshot; the sub-task test treats form -1 as
    /// outside beast form and form 0 as inside it.
    /// </summary>
    static void Frame(ChallengeController cc, int souls = 0, float distance = 0, int location = 1, int form = -1)
    {
        CheckerData d = CheckerData.EmptyCheckerData;
        d.collectSouls = souls;
        d.distance = distance;
        d.location = location;
        d.animalForm = form;
        cc.UpdateChallange(ref d, true);
    }

    /// <summary>
    /// Messages come in task order, so comparing arrays also checks which task holds which text.
    /// </summary>
    static string[] Messages(Challenge c) { return c.tasks.Select(t => t.GetMessage()).ToArray(); }

    [Fact]
    public void PredefinedLevelsGiveTheirTasksLimitsAndRewards()
    {
        ChallengeController cc = Controller();
        // Level 2 is a fixed tutorial challenge with no random part.
        Assert.Equal(new[] { "Learn dodge moves", "Learn how to collect souls", "Release your inner beast" }, Messages(cc.BuildNextChallenge(2)));
        Challenge c = cc.BuildNextChallenge(3);
        Assert.Equal(new[] { "Reach Mountain Lands", "Score 6000 Points", "Collect 100 Souls" }, Messages(c));
        // The first reward of level 3 is pick-up 4 with power 1, and type, value and power are
        // compared together as a tuple.
        Assert.Equal((RewardInfo.Type.REWARD_PickUp, 4, 1), (c.rewards[0].type, c.rewards[0].value, c.rewards[0].power));
        Assert.Equal("Collect 350 Souls in one run", cc.BuildNextChallenge(5).task3.GetMessage());
        // Level 16 has a fixed first task, and its third task is still filled in.
        Challenge partial = cc.BuildNextChallenge(16);
        Assert.Equal("Collect 10 souls at the time of death", partial.task1.GetMessage());
        Assert.NotNull(partial.task3);
        // Asking for level 3 again, after levels 5 and 16 were built, returns the same Challenge
        // object built first.
        Assert.Same(c, cc.BuildNextChallenge(3));
        // EngineHost collects exceptions that game code threw and survived, so an empty list means
        // none occurred.
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RandomLevelsGetThreeTasksWithinTheirRules()
    {
        ChallengeController cc = Controller();
        int[] levels = { 12, 20, 35, 60, 90 };
        var built = new System.Collections.Generic.List<string[]>();
        foreach (int level in levels)
        {
            Challenge c = cc.BuildNextChallenge(level);
            built.Add(Messages(c));
            // Random levels set difficulty to the level minus 2; for example, level 35 gives 33.
            Assert.Equal(level - 2, cc.challenge.difficulty);
            foreach (MainTask t in c.tasks)
            {
                // Every new task needs a positive limit and a fresh, unfinished counter.
                Assert.True(t.limmit >= 1 && t.counter == 0 && !t.isCompleted);
                // A drawn sub-task must not be one of the kinds its task ignores, and no task may
                // count both over all runs and per session.
                Assert.False(t.subTask != null && t.ignoredSubTask.Contains(t.subTask.type));
                Assert.False(t.isAlwaysTotal && t.isPerSession);
            }
        }
        Assert.Equal(built, levels.Select(l => Messages(cc.BuildNextChallenge(l))));   // each task keeps its own sub-task value
        // The first reward of level 31 is gems with power 5.
        RewardInfo[] gems = cc.BuildNextChallenge(31).rewards;
        Assert.Equal(RewardInfo.Type.REWARD_Gems, gems[0].type);
        Assert.Equal(5, gems[0].power);
    }

    // A total task adds up runs and stays done past its limit (progress 1); a one-run task starts again.
    [Fact]
    public void TotalTasksAddUpRunsAndOneRunTasksStartAgain()
    {
        ChallengeController cc = Controller();
        // The third task of level 3 is Collect 100 Souls, counted over all runs.
        MainTask total = cc.BuildNextChallenge(3).task3;
        Frame(cc, souls: 60);
        // 60 of 100 souls gives a progress of 0.6.
        Assert.Equal(0.6f, total.GetTaskProgress());
        cc.UpdateAndClearData(3);
        // After the run ends, 50 more souls make 110, past the limit of 100.
        Frame(cc, souls: 50);
        Assert.True(total.isCompleted);
        // Another snapshot of 30 souls in the same run leaves the counter at 110, and progress
        // stays capped at 1.
        Frame(cc, souls: 30);
        Assert.Equal(110, total.counter);
        Assert.Equal(1f, total.GetTaskProgress());

        cc = Controller();
        // The third task of level 5 needs 350 souls in one run.
        Challenge perRun = cc.BuildNextChallenge(5);
        Frame(cc, souls: 200);
        cc.UpdateAndClearData(5);
        Frame(cc, souls: 200);
        // The second run's 200 souls replace the first run's instead of adding up to 400, so the
        // count is still short of 350.
        Assert.Equal(200, perRun.task3.counter);
        Assert.False(perRun.task3.isCompleted);
    }

    [Fact]
    public void SubTasksCountOnlyWhileTheirConditionHolds()
    {
        ChallengeController cc = Controller();
        Challenge lava = cc.BuildNextChallenge(9);          // task2 (cell 1): reach land 3
        // A distance of 50 on land 2 does not count toward reaching land 3.
        Frame(cc, distance: 50, location: 2);
        Assert.Equal(0, lava.task2.counter);
        Frame(cc, distance: 1, location: 3);
        Assert.True(lava.task2.isCompleted);

        cc = Controller();
        Challenge form = cc.BuildNextChallenge(6);          // task1: 20 s in beast form in one run
        // EngineHost.Frame sets Time.deltaTime to 0.5 at time scale 1, and the Frame helper never
        // advances the engine, so every snapshot below sees that same half second.
        EngineHost.Frame(0.5f);                             // frames of 0.5 s
        Frame(cc, form: -1);
        Assert.Equal(0, form.task1.counter);
        // 40 snapshots in form 0 at 0.5 s each make 20 s, exactly the limit, while the earlier
        // form -1 snapshot added nothing.
        for (int i = 0; i < 40; i++) Frame(cc, form: 0);
        Assert.True(form.task1.isCompleted);
    }

    [Fact]
    public void SubTaskMessagesNameTheirValue()
    {
        // A task built by hand, then given its limit and sub-task directly, tests the message
        // formatting apart from the controller.
        MainTask t = new MainTask(null, "S", "Score {0} Points", 1f, null, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SCORE, new SubTask.Type[0]);
        // The fraction in 1500.4 does not appear; the message reads 1500.
        t.limmit = 1500.4f;
        t.subTask = new SubTaskWhileSide(null, "Side", "close to {0} side", SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE, 0.2f, true);
        // A side value of -1 prints as left.
        t.subTask.value = -1;
        Assert.Equal("Score 1500 Points close to left side", t.GetMessage());
        t.subTask = new SubTaskLand(null, "Land", "being on {0} land", SubTask.Type.TYPE_SUB_WHYLE_LOCATION, 0.2f, true);
        // A land value of 3 prints as Lava, and the save test below shows that 2 prints as
        // Mountain.
        t.subTask.value = 3;
        Assert.Equal("Score 1500 Points being on Lava land", t.GetMessage());
    }

    [Fact]
    public void SavedChallengeComesBackWithItsProgress()
    {
        ChallengeController cc = Controller();
        Challenge saved = cc.BuildNextChallenge(40);
        Frame(cc, souls: 30, distance: 40, location: 2);
        // The state after this run ends is what the relaunched challenge has to match.
        cc.UpdateAndClearData(40);
        string[] messages = Messages(saved);

        Play.Relaunch();
        Challenge back = Singleton<ChallengeController>.Instance.challenge;
        // Level 40 gives difficulty 38, so the restored value shows that the level came back.
        Assert.Equal(38, back.difficulty);
        Assert.Equal(messages, Messages(back));
        for (int i = 0; i < 3; i++)
        {
            MainTask a = saved.tasks[i], b = back.tasks[i];
            // Type, limit, both counters, the per-session flag and completion must match task by
            // task.
            Assert.Equal((a.type, a.limmit, a.counter, a.globTmpCounter, a.isPerSession, a.isCompleted),
                         (b.type, b.limmit, b.counter, b.globTmpCounter, b.isPerSession, b.isCompleted));
        }
        Assert.Equal(saved.rewards.Select(r => (r.type, r.value, r.power)), back.rewards.Select(r => (r.type, r.value, r.power)));

        SPlayerPrefs.SetInt("ri_subID0", 9); SPlayerPrefs.SetInt("ri_subValue0", 2);     // 9: the land sub-task, in two tasks
        SPlayerPrefs.SetInt("ri_subID1", 9); SPlayerPrefs.SetInt("ri_subValue1", 3);
        // The second relaunch reads the overridden sub-task keys: index 0 goes to the first task
        // and index 1 to the second, so value 2 gives Mountain and value 3 gives Lava.
        Play.Relaunch();
        back = Singleton<ChallengeController>.Instance.challenge;
        Assert.Contains("being on Mountain land", back.task1.GetMessage());
        Assert.Contains("being on Lava land", back.task2.GetMessage());
    }
}
