/*
 * Generates, tracks and saves the three-task challenge for each difficulty level of the game.
 * LoadTasks fills a catalog of main tasks, sub tasks, a reward table and fixed challenges for
 * chosen levels. BuildNextChallenge then reuses a cached challenge, takes a fixed one, or builds
 * one at random from the catalog while steering away from task types in the prevTasks history.
 * Each frame the caller's CheckerData goes through UpdateChallange, which adds it to challengeData
 * and to the per-sub-task buckets of subHelper before each task checks itself. Serrialize and
 * DeSerialize keep the current challenge and the history in player prefs, and DeSerialize must run
 * after LoadTasks because it looks entries up by catalog position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ChallengeCheckers;

using Type = SubTask.Type;

/// <summary>
/// Singleton that owns the current challenge and a cache of built challenges keyed by internal
/// difficulty, which is the caller's difficulty minus two.
/// </summary>
public class ChallengeController : Singleton<ChallengeController>
{
    /// <summary>
    /// One entry of the generation history: the main task type, its sub task type (TYPE_END when
    /// the task had none) and whether it counted per session. MakeMainTasks compares new picks
    /// against these entries and Serrialize writes them out.
    /// </summary>
    private struct PrevTaskInfo
    {
        public MainTask.Type taskType;
        public SubTask.Type subType;
        public bool isPerSession;

        public PrevTaskInfo(MainTask.Type _taskType,SubTask.Type _subType,bool _isPerSession)
        {
            taskType = _taskType;
            subType = _subType;
            isPerSession = _isPerSession;
        }
    }

    /// <summary>
    /// Evaluated at diff / Challenge.LVL_TO_GROWFACTOR in BuildNextChallenge to give the
    /// probability that a randomly generated task gets a sub task.
    /// </summary>
    public AnimationCurve subTaskChanceFactor;
    /// <summary>
    /// Evaluated the same way to give the probability that a random task counts across sessions
    /// rather than per session; see MakeMainTasks.
    /// </summary>
    public AnimationCurve globalTaskChanceFactor;
    /// <summary>
    /// Grow curves for catalog tasks, read by position 0 to 5 in LoadTasks, so at least six must be
    /// assigned; position 5 is shared by the shard, jump and slide tasks.
    /// </summary>
    public AnimationCurve[] challengeGrovFactors;

    /// <summary>
    /// The challenge being played. BuildNextChallenge only replaces it with one of higher
    /// difficulty, and while it is null UpdateChallange and Serrialize return at once.
    /// </summary>
    public Challenge challenge { get; private set; }
    /// <summary>
    /// Running total of every frame passed to FillCheckerData, reset by RestartData.
    /// </summary>
    public CheckerData challengeData;

    /// <summary>
    /// Set from the curves at the start of each random build and read by every MakeMainTasks call
    /// of that build.
    /// </summary>
    private float chanceToGetSubTask;
    private float chanceToBeGlobalTask;

    /// <summary>
    /// Edge-detection state kept between frames so that a held jump or slide is not counted once
    /// per frame; slideTime measures how long the current slide has been counted.
    /// </summary>
    private bool isJumping;
    private bool isSliding;
    private float slideTime;

    /// <summary>
    /// Rewards by internal difficulty. LoadTasks adds 26 entries, so levels 0 to 25 use this table
    /// and higher levels use MakeReward's formula or the single multiplier of
    /// BuildEmptyChallengeWithReward.
    /// </summary>
    public List<RewardInfo[]> rewardInfo = new List<RewardInfo[]>();
    /// <summary>
    /// Per-sub-task-type buckets of accumulated CheckerData. Flag-driven types add into element 0;
    /// value-driven types add into the element at the matching task's cell.
    /// </summary>
    public SubHelper subHelper = new SubHelper();

    public int currentBiome = 1;

    /// <summary>
    /// Catalog of main tasks, handed to the MainTask constructors in LoadTasks. MakeMainTasks picks
    /// from it by position, and DeSerialize uses a saved task index as a position here, so each
    /// task's index must match its position.
    /// </summary>
    private List<MainTask> tasks = new List<MainTask>();
    /// <summary>
    /// Catalog of sub tasks; DeSerialize likewise uses a saved sub task index as a position in this
    /// list.
    /// </summary>
    private List<SubTask> subTasks = new List<SubTask>();
    /// <summary>
    /// Candidate sub tasks for each catalog task, keyed by the main task's index and built by
    /// MakeSubTasksForMainTaks from the sub tasks that task does not list as ignored.
    /// </summary>
    private Dictionary<int, List<SubTask>> subTasksFormainTask = new Dictionary<int, List<SubTask>>();
    /// <summary>
    /// Built challenges by internal difficulty. BuildNextChallenge returns an entry as it is, and
    /// DeSerialize fills the levels below the saved one with reward-only placeholders.
    /// </summary>
    private Dictionary<int, Challenge> savedChallenges = new Dictionary<int, Challenge>();


    /// <summary>
    /// The most recent generated tasks, oldest first, trimmed to six entries by MakeMainTasks.
    /// </summary>
    List<PrevTaskInfo> prevTasks = new List<PrevTaskInfo>();

    /// <summary>
    /// The three tutorial tasks used by the fixed challenge at level 0. They are created with a
    /// null list, so they are not part of the random catalog.
    /// </summary>
    MainTask[] tutors = new MainTask[3];

    /// <summary>
    /// A fixed challenge template plus the limit and per-session flag applied to each of its three
    /// slots when the template is turned into playable tasks; a null slot ignores its limit.
    /// </summary>
    struct PredefChallange
    {
        public Challenge challange;
        public int task1Limit;
        public int task2Limit;
        public int task3Limit;

        public bool isperSession1;
        public bool isperSession2;
        public bool isperSession3;

        public PredefChallange(Challenge challange, int task1Limit, int task2Limit, int task3Limit, bool isperSession1, bool isperSession2, bool isperSession3)
        {
            this.challange = challange;
            this.task1Limit = task1Limit;
            this.task2Limit = task2Limit;
            this.task3Limit = task3Limit;

            this.isperSession1 = isperSession1;
            this.isperSession2 = isperSession2;
            this.isperSession3 = isperSession3;
        }
    }

    /// <summary>
    /// Fixed challenges by internal difficulty; levels without an entry are generated at random.
    /// </summary>
    Dictionary<int, PredefChallange> predefChallenge = new Dictionary<int, PredefChallange>();
    /// <summary>
    /// LoadTasks sets this curve to the constant 1 between times 0 and 1; it is the grow curve of
    /// the tutorial and special tasks.
    /// </summary>
    AnimationCurve tutorCurve = new AnimationCurve();

    /// <summary>
    /// LoadTasks has to run first because DeSerialize reads the catalog lists and the fixed
    /// challenges; the saved flag is set to 1 by Serrialize.
    /// </summary>
    public override void AfterInitInstance ()
    {
        challengeData = new CheckerData();
        LoadTasks();

        if(SPlayerPrefs.GetInt("challengeSaved", 0) == 1)
            DeSerialize();
    }

	void Awake ()
    {
        InitInstance();
    }


    void Start()
    {
        TestNotify();
    }

    /// <summary>
    /// Called once from Start: clears pending notifications, then schedules a lock-screen
    /// notification with empty texts.
    /// </summary>
    void TestNotify()
    {
        Singleton<Notification>.Instance.ClearNotification();
        Singleton<Notification>.Instance.SheduleOnLockNotification(string.Empty, string.Empty, string.Empty, 5000, 10);
    }

    /// <summary>
    /// Clears the accumulated data, builds the challenge for the given caller difficulty and saves.
    /// The buckets are overwritten element by element, so subHelper keeps the same arrays. If that
    /// difficulty is already cached, BuildNextChallenge returns it without changing the current
    /// challenge, and Serrialize then stores the current one again.
    /// </summary>
    public void RestartData(int difficulty)
    {
        challengeData = CheckerData.EmptyCheckerData;
        foreach (var data in subHelper.subData)
        {
            CheckerData[] subData = data.Value;
            for (int i = 0; i < subData.Length; i++)
                subData[i] = CheckerData.EmptyCheckerData;
        }

        BuildNextChallenge(difficulty);
        Serrialize();
    }

    /// <summary>
    /// Makes a challenge with rewards but no tasks and caches it unless the level already has an
    /// entry. DeSerialize uses these as placeholders for the levels below the saved one.
    /// </summary>
    private Challenge BuildEmptyChallengeWithReward(int diff)
    {
        // Levels beyond the table, e.g. 30 with 26 entries, get one multiplier reward rather than
        // MakeReward's formula.
        RewardInfo[] reward = (diff >= rewardInfo.Count) ? new RewardInfo[] { new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1) } : rewardInfo[diff];
        Challenge challenge = new Challenge(diff, reward);

    

        if (!savedChallenges.ContainsKey(diff))
            savedChallenges.Add(diff, challenge);

        return challenge;
    }

    /// <summary>
    /// Returns the challenge for a caller difficulty, building and caching it on first request. A
    /// template with all three tasks is used as a whole; a template with empty slots keeps its
    /// filled slots, and MakeMainTasks fills the rest. Example: caller 16 gives internal 14, whose
    /// template holds only the soul-at-death task. Slot 1 gets that task with limit 10, slots 2 and
    /// 3 are random, and the rewards come from MakeReward(14).
    /// </summary>
    public Challenge BuildNextChallenge(int diff)
    {
        // Caller difficulty 2 maps to internal 0, the tutorial challenge.
        diff = diff - 2;

        Challenge currentChallenge;

        if (savedChallenges.TryGetValue(diff, out currentChallenge))
            return currentChallenge;

        bool predef = false;

        MainTask tmpTask1 = null;
        MainTask tmpTask2 = null;
        MainTask tmpTask3 = null;

        PredefChallange tmpChallange;
        if (predefChallenge.TryGetValue(diff, out tmpChallange))
        {
            // The template's Challenge object itself is used here; when all three slots are
            // present, its task fields are overwritten with the new tasks below.
            currentChallenge = tmpChallange.challange;

            // New MainTask instances are built from the template's tasks, so that limits and flags
            // are set on them and not on the catalog tasks that several templates share.
            tmpTask1 = (currentChallenge.task1 != null) ? new MainTask(currentChallenge.task1) : null;
            tmpTask2 = (currentChallenge.task2 != null) ? new MainTask(currentChallenge.task2) : null;
            tmpTask3 = (currentChallenge.task3 != null) ? new MainTask(currentChallenge.task3) : null;

            currentChallenge.difficulty = diff;

            if (tmpTask1 != null)
            {
                tmpTask1.ClearTmpData();
                // Cells 0 to 2 are the slot positions that FillCheckerData and _setToSubData use
                // to index subHelper buckets.
                tmpTask1.cell          = 0;
                tmpTask1.limmit        = tmpChallange.task1Limit;
                tmpTask1.isLimmitBuilded = true;
                tmpTask1.isPerSession = tmpChallange.isperSession1;
            }

            if (tmpTask2 != null)
            {
                tmpTask2.ClearTmpData();
                tmpTask2.cell = 1;
                tmpTask2.limmit = tmpChallange.task2Limit;
                tmpTask2.isLimmitBuilded = true;
                tmpTask2.isPerSession = tmpChallange.isperSession2;
            }

            if (tmpTask3 != null)
            {
                tmpTask3.ClearTmpData();
                tmpTask3.cell = 2;
                tmpTask3.limmit = tmpChallange.task3Limit;
                tmpTask3.isLimmitBuilded = true;
                tmpTask3.isPerSession = tmpChallange.isperSession3;
            }

            // Only a template with every slot filled skips random generation; otherwise the filled
            // slots built above are kept and carried into the random branch.
            if (tmpTask1 != null && tmpTask2 != null && tmpTask3 != null)
            {
                predef = true;
                currentChallenge.task1 = tmpTask1;
                currentChallenge.task2 = tmpTask2;
                currentChallenge.task3 = tmpTask3;
                currentChallenge.tasks = new MainTask[] { tmpTask1, tmpTask2, tmpTask3 };
            }
        }

        if (!predef)
        {
            // Both chances are evaluated once per build and shared by the three MakeMainTasks
            // calls below.
            chanceToGetSubTask = subTaskChanceFactor.Evaluate(diff / Challenge.LVL_TO_GROWFACTOR);
            chanceToBeGlobalTask = globalTaskChanceFactor.Evaluate(diff / Challenge.LVL_TO_GROWFACTOR);

            if (tmpTask1 == null)
                tmpTask1 = MakeMainTasks(diff);

            if (tmpTask2 == null)
                tmpTask2 = MakeMainTasks(diff);

            if (tmpTask3 == null)
                tmpTask3 = MakeMainTasks(diff);

            // MakeReward is used here even when a partial template supplied its own rewards.
            RewardInfo[] rewards = MakeReward(diff);

            currentChallenge = new Challenge(diff, tmpTask1, tmpTask2, tmpTask3, rewards);
        }

        // A lower or equal level is built and cached without becoming current, so the player's
        // challenge only moves upward.
        if(challenge == null || challenge.difficulty < currentChallenge.difficulty)
        {
            challenge = currentChallenge;
            Serrialize();
        }

        // Adding cannot collide, since a cached level already returned at the top of the method.
        savedChallenges.Add(diff, currentChallenge);
        return currentChallenge;
    }

    /// <summary>
    /// Picks one random catalog task for the given internal difficulty and prepares it. It makes a
    /// chance-weighted pick and steps away from the types of the last three generated tasks. It
    /// then adds an optional sub task within its difficulty window, varies the per-session choice
    /// against earlier picks of the same type, and records the result in prevTasks.
    /// </summary>
    private MainTask MakeMainTasks(int diff)
    {        
        // Rerolls up to three times while the picked task's chance is below this threshold. A task
        // with chance 1 is kept on the first pick; one with 0.4 is rerolled whenever the threshold
        // is above 0.4.
        float chance = UnityEngine.Random.Range(0f, 1f);
        int taskToPick = UnityEngine.Random.Range(0, tasks.Count);
        MainTask tmp = tasks[taskToPick];

        for (int i = 0; i < 3; i++)
        {
            if (tmp.chance < chance)             
            {                
                taskToPick = UnityEngine.Random.Range(0, tasks.Count);
                tmp        = tasks[taskToPick];                
            }
            else break;
        }

        // Up to ten passes. Each pass walks the last three history entries and, on a type match,
        // moves to the next catalog position, wrapping to 0. A pass is repeated because a step can
        // land on a type already checked earlier in the same pass; after ten passes the current
        // pick is kept.
        int attempts = 0;
        while ( (++attempts) <= 10)
        {
            bool pass = true;
            // With six entries this visits positions 5, 4 and 3; with fewer than three it stops at
            // 0.
            for (int i = prevTasks.Count - 1; i > (prevTasks.Count - 1 - 3) && i >= 0; i--)
            {
                PrevTaskInfo pInfo = prevTasks[i];

                if (tmp.type == pInfo.taskType)
                {
                    pass = false;

                    if ((++taskToPick) >= tasks.Count)
                        taskToPick = 0;

                    tmp = tasks[taskToPick];
                }
            }
            if (pass)
                break;
        }

        // The chosen catalog entry is replaced by a new MainTask built from it, so the fields set
        // below do not touch the catalog.
        tmp = new MainTask(tmp);

        List<SubTask> subTask = subTasksFormainTask[tmp.index];
        // Integer Range excludes its upper bound, so the result runs from 0 to Count, and Count
        // stands for no sub task.
        int subToPick         = UnityEngine.Random.Range(0, subTask.Count + 1);

        // A task counts across sessions with probability chanceToBeGlobalTask; a value of 0.3, for
        // example, leaves it per session about 70 percent of the time. Always-total tasks get
        // false here.
        tmp.isPerSession = tmp.isAlwaysTotal ? false : !(UnityEngine.Random.Range(0f, 1f) <= chanceToBeGlobalTask);

        if (UnityEngine.Random.Range(0f, 1f) <= chanceToGetSubTask)
        {            
            // With an empty pool, the sub task set by the constructor is left as it is.
            if(subTask.Count > 0)
                tmp.subTask    = (subToPick == subTask.Count) ? null : subTask[subToPick];

            int minDiff = -1;
            int maxDiff = -1;
            if (tmp.subTask != null)
            {                
                minDiff = tmp.subTask.minDifficulty;
                maxDiff = tmp.subTask.maxDifficulty;
            }

            // Both bounds are exclusive: minDifficulty 14 allows a sub task only from level 15,
            // and maxDifficulty 70 allows it only up to 69.
            if ((minDiff > -1 && diff <= minDiff) || (maxDiff > -1 && diff >= maxDiff))
                tmp.subTask = null;
        }

        // Second round of up to ten passes over the history, this time varying the sub task and
        // the per-session flag of a task whose type was used before.
        attempts = 0;
        while ( (++attempts) <= 10)
        {
            bool pass = true;
            // Runs only with more than three entries and skips the newest one; with six entries it
            // visits positions 0 to 4.
            for (int i = 0; i < prevTasks.Count - 1 && prevTasks.Count > 3; i++)
            {
                PrevTaskInfo pInfo = prevTasks[i];
                if (tmp.type == pInfo.taskType)
                {
                    SubTask.Type subType = (tmp.subTask == null) ? SubTask.Type.TYPE_END : tmp.subTask.type;
                    int minDiff = -1;
                    int maxDiff = -1;
                    if (tmp.subTask != null)
                    {                        
                        minDiff = tmp.subTask.minDifficulty;
                        maxDiff = tmp.subTask.maxDifficulty;
                    }

                    // A repeated sub type, or a sub task outside its difficulty window, moves to
                    // the next pool position; a repeat only counts when the pool has entries.
                    if ((subType == pInfo.subType && subTask.Count > 0) || (minDiff > -1 && diff <= minDiff) || (maxDiff > -1 && diff >= maxDiff) )
                    {                        
                        pass = false;

                        // Steps through Count + 1 positions with wrap-around; with four candidates
                        // it goes 3, then 4 (no sub task), then 0.
                        if ((++subToPick) > subTask.Count)
                            subToPick = 0;

                        tmp.subTask = (subToPick == subTask.Count) ? null : subTask[subToPick];
                    }
                    // When the flag matches the earlier task's flag, it is flipped every time if a
                    // sub task is set and with probability 0.5 if not.
                    if (UnityEngine.Random.Range(0f, 1f) <= (tmp.subTask == null ? 0.5f : 1f) && tmp.isPerSession == pInfo.isPerSession )
                        tmp.isPerSession = !pInfo.isPerSession;
                }
            }

            if (pass)
                break;
        }

        // Repeated here because the history loop above may have flipped the flag.
        if (tmp.isAlwaysTotal)
            tmp.isPerSession = false;

        if (tmp.subTask != null)
        {
            // MakeRandomValue sets a difficulty-dependent value on the object that Copy returns,
            // not on the pool entry other tasks draw from.
            tmp.subTask = tmp.subTask.Copy();
            tmp.subTask.MakeRandomValue(diff);
        }

        // TYPE_END marks a task without a sub task, the same value the history loop compares
        // against.
        prevTasks.Add(new PrevTaskInfo(tmp.type, ( (tmp.subTask == null) ? SubTask.Type.TYPE_END : tmp.subTask.type), tmp.isPerSession));

        if (prevTasks.Count > 6)
        {            
            prevTasks.RemoveAt(0);
        }

        return tmp;
    }

    /// <summary>
    /// Uses the table for the levels it covers. Above it, every tenth level from 29 on (29, 39, 49
    /// and so on) gets gems plus a multiplier, since (29 + 1) % 10 is 0; the other levels get a
    /// single multiplier.
    /// </summary>
    private RewardInfo[] MakeReward(int diff)
    {
		if(diff < rewardInfo.Count)
			return rewardInfo[diff];

        RewardInfo[] reward = null;

        if((diff + 1) % 10 == 0 && diff > 25)
        {
            reward = new RewardInfo[]
            {
                new RewardInfo(RewardInfo.Type.REWARD_Gems, 1, 5),
                new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
            };
        }
        else
        {
            reward = new RewardInfo[]
            {
                new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
            };
        }

        return reward;
    }

    /// <summary>
    /// Called with each frame's data. It adds the data to the totals, lets the three tasks check
    /// their progress, then resets the caller's struct through the ref so the next frame starts
    /// empty.
    /// </summary>
    public void UpdateChallange(ref CheckerData currentData, bool sessionInProgress)
    {
        // FillCheckerData reads the challenge's tasks on its first lines, so this return keeps it
        // from running without a challenge.
        if (challenge == null) return;

        FillCheckerData(ref currentData, sessionInProgress);


        challenge.task1.CheckTask();
        challenge.task2.CheckTask();
        challenge.task3.CheckTask();

        currentData = CheckerData.EmptyCheckerData;
    }

    /// <summary>
    /// Runs the challenge's UpdateTmpData before RestartData resets the accumulated data and builds
    /// the challenge for the given level.
    /// </summary>
    public void UpdateAndClearData(int diff)
    {
        challenge.UpdateTmpData();

        RestartData(diff);
    }

    /// <summary>
    /// Besides the challenge's own temporary data, sets a PlayerPrefs key to 0.
    /// </summary>
    public void ClearTmpData()
    {
        challenge.ClearTmpData();

        PlayerPrefs.SetInt("GemBoosterPOP_after", 0);
    }

    /// <summary>
    /// Turns one frame of raw state into counts and adds it to challengeData and the subHelper
    /// buckets. Jumps and slides are counted on edges, using fields kept between frames. Buckets
    /// for value-driven sub tasks are filled only for the slot whose sub task value matches the
    /// frame.
    /// </summary>
    public void FillCheckerData(ref CheckerData currentData, bool sessionInProgress)
    {
        // Cells are reset every frame because randomly generated tasks get no cell when built, and
        // _setToSubData indexes buckets by it.
        challenge.task1.cell = 0;
        challenge.task2.cell = 1;
        challenge.task3.cell = 2;

        // Tutorial counters are summed, while the animal form is overwritten, so challengeData
        // holds the form of the latest frame.
        challengeData.tutorTask1 += currentData.tutorTask1;
        challengeData.tutorTask2 += currentData.tutorTask2;
        challengeData.tutorTask3 += currentData.tutorTask3;

        challengeData.animalForm = currentData.animalForm;

        if (challenge == null) return;
        
        if (sessionInProgress)
        {
            // A jump counts once, on the frame isJump turns on, and not again until it turns off.
            if (!isJumping && currentData.isJump)
            {
                isJumping = true;
                currentData.jumps++;
            }
            else if (!currentData.isJump)
            {
                isJumping = false;
            }

            // A slide held longer than 0.6 s stops being marked as sliding and is counted again on
            // the same frame below. A 1.3 s slide, for example, counts at its start, after about
            // 0.6 s and after about 1.2 s, three slides in all.
            if (isSliding)
            {
                slideTime += Time.deltaTime;
                if (slideTime > 0.6f)
                    isSliding = false;
            }
            if (!isSliding && currentData.isSlide)
            {
                slideTime = 0f;
                isSliding = true;
                currentData.slides++;
            }
            else if (!currentData.isSlide)
            {
                isSliding = false;
            }

            // Time is only accumulated while location is 1 or higher.
            if(currentData.location >= 1)
            {
                currentData.spendTime += Time.deltaTime;                
            }
        }

        // The souls held on the death frame are recorded for the soul-at-death task.
        if (currentData.isDead)
            currentData.soulWhileDead = currentData.collectSouls;

        challengeData.Add(ref currentData);

        if (currentData.isRun)
        {
            // Flag-driven buckets add into element 0, whichever slot's sub task uses them.
            subHelper.subData[Type.TYPE_SUB_RUN][0].Add(ref currentData);
        }

        if (currentData.isJump)
        {
            subHelper.subData[Type.TYPE_SUB_JUMP][0].Add(ref currentData);
        }

        if (currentData.isSlide)
        {
            subHelper.subData[Type.TYPE_SUB_SLIDE][0].Add(ref currentData);
        }

        if (currentData.isTurn)
        {
            subHelper.subData[Type.TYPE_SUB_TURN][0].Add(ref currentData);
        }

        // A form above -1 counts for the any-form bucket and, per slot, for an animal-form sub
        // task whose value equals this form.
        if (currentData.animalForm > -1)
        {
            subHelper.subData[Type.TYPE_SUB_ANY_ANIM_FORM][0].Add(ref currentData);

            _setToSubData(ref currentData, currentData.animalForm, challenge.task1, Type.TYPE_SUB_ANIM_FORM);
            _setToSubData(ref currentData, currentData.animalForm, challenge.task2, Type.TYPE_SUB_ANIM_FORM);
            _setToSubData(ref currentData, currentData.animalForm, challenge.task3, Type.TYPE_SUB_ANIM_FORM);
        }

        if (currentData.characterType > -1)
        {
            _setToSubData(ref currentData, currentData.characterType, challenge.task1, Type.TYPE_SUB_WHILE_CHARACTER);
            _setToSubData(ref currentData, currentData.characterType, challenge.task2, Type.TYPE_SUB_WHILE_CHARACTER);
            _setToSubData(ref currentData, currentData.characterType, challenge.task3, Type.TYPE_SUB_WHILE_CHARACTER);
        }

        if (currentData.location > -1)
        {
            _setToSubData(ref currentData, currentData.location, challenge.task1, Type.TYPE_SUB_WHYLE_LOCATION);
            _setToSubData(ref currentData, currentData.location, challenge.task2, Type.TYPE_SUB_WHYLE_LOCATION);
            _setToSubData(ref currentData, currentData.location, challenge.task3, Type.TYPE_SUB_WHYLE_LOCATION);
        }

        // Either flag counts for the no-limit bucket, so a frame with the shield on adds to both
        // this bucket and the shield bucket.
        if (currentData.isRunNoLimit || currentData.isShild)
        {
            subHelper.subData[Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT][0].Add(ref currentData);
        }
        if (currentData.isMagnet)
        {
            subHelper.subData[Type.TYPE_SUB_WHILE_GEM_MAGNET][0].Add(ref currentData);
        }
        if (currentData.isShild)
        {
            subHelper.subData[Type.TYPE_SUB_WHILE_GEM_SHILD][0].Add(ref currentData);
        }
        if (currentData.isMonsterBehinde)
        {
            subHelper.subData[Type.TYPE_SUB_WHILE_MONSTER][0].Add(ref currentData);
        }
        // A side of 0 adds to no side bucket; other values go to the slot whose side sub task has
        // the same value.
        if (currentData.runningSide != 0)
        {
            _setToSubData(ref currentData, currentData.runningSide, challenge.task1, Type.TYPE_SUB_WHILE_RUN_BY_SIDE);
            _setToSubData(ref currentData, currentData.runningSide, challenge.task2, Type.TYPE_SUB_WHILE_RUN_BY_SIDE);
            _setToSubData(ref currentData, currentData.runningSide, challenge.task3, Type.TYPE_SUB_WHILE_RUN_BY_SIDE);
        }
    }

    /// <summary>
    /// Writes the current challenge to SPlayerPrefs and the history to PlayerPrefs under per-index
    /// keys. DeSerialize reads the same keys from the same stores, so the two must change together.
    /// Tasks are written by slot position from challenge.tasks, and a missing sub task is stored as
    /// -1.
    /// </summary>
    public void Serrialize()
    {
        if (challenge == null) return;

        Debug.Log("ChallengeSerrialize");

        // DeSerialize only runs at start-up when this flag is 1.
        SPlayerPrefs.SetInt("challengeSaved", 1);

        SPlayerPrefs.SetInt("challengeDiff", challenge.difficulty);
        SPlayerPrefs.SetInt("ri_Size", challenge.rewards.Length);

        int rwId = 0;
        foreach (RewardInfo ri in challenge.rewards)
        {
            SPlayerPrefs.SetInt("ri_type" + rwId, (int)ri.type);
            SPlayerPrefs.SetInt("ri_power" + rwId, ri.power);
            SPlayerPrefs.SetInt("ri_value" + rwId, ri.value);
            rwId++;
        }

        rwId = 0;
        foreach(MainTask task in challenge.tasks)
        {
            // For catalog tasks this index is a position in tasks; DeSerialize rebuilds slots of a
            // fixed template from the template instead.
            SPlayerPrefs.SetInt("ri_listID" + rwId, task.index);
            SPlayerPrefs.SetFloat("ri_counter" + rwId, task.counter);
            SPlayerPrefs.SetFloat("ri_limmit" + rwId, task.limmit);

            SPlayerPrefs.SetInt("ri_completed" + rwId, (task.isCompleted) ? 1: 0);

            SPlayerPrefs.SetInt("ri_isperSession" + rwId, (task.isPerSession) ? 1 : 0);
            SPlayerPrefs.SetFloat("ri_globTmp" + rwId, task.globTmpCounter);

            SPlayerPrefs.SetInt("ri_subID" + rwId, (task.subTask == null) ? -1 : task.subTask.index );
            SPlayerPrefs.SetInt("ri_subValue" + rwId, (task.subTask == null) ? -1 : task.subTask.value);
            rwId++;
        }


        rwId = 0;
        // The history goes to plain PlayerPrefs, unlike the challenge keys above.
        PlayerPrefs.SetInt("prevTasks", prevTasks.Count);

        foreach(PrevTaskInfo p in prevTasks)
        {
            PlayerPrefs.SetInt("prevTask_ps" + rwId, (p.isPerSession) ? 1 : 0 );
            PlayerPrefs.SetInt("prevTask_tt" + rwId, (int)p.taskType);
            PlayerPrefs.SetInt("prevTask_st" + rwId, (int)p.subType);

            rwId++;
        }
    }

    /// <summary>
    /// Rebuilds the current challenge from saved keys. Slots of the saved level's fixed template
    /// are rebuilt through GetPreDefTasks and keep its sub task. Other slots come from the catalog
    /// by saved index, with the saved sub task and value. Progress, limit and flags are then
    /// restored on both kinds, the history is appended, and lower levels are cached as reward-only
    /// placeholders.
    /// </summary>
    public void DeSerialize()
    {
        int diff = SPlayerPrefs.GetInt("challengeDiff", 0);
        // An array of three, holding null in slots the template leaves empty, or in all three when
        // the level has no template.
        MainTask[] predefTask = GetPreDefTasks(diff);

        RewardInfo[] rewards = new RewardInfo[SPlayerPrefs.GetInt("ri_Size", 0)];

        // Arguments are passed as type, value, power, the same fields Serrialize writes.
        for (int i = 0; i < rewards.Length; i++)
            rewards[i] = new RewardInfo((RewardInfo.Type)SPlayerPrefs.GetInt("ri_type" + i.ToString(), 0), SPlayerPrefs.GetInt("ri_value" + i.ToString(), 0), SPlayerPrefs.GetInt("ri_power" + i.ToString(), 0));


        MainTask[] tmpTasks = new MainTask[3];
        for (int i = 0; i < 3; i++)
        {
            int listId = SPlayerPrefs.GetInt("ri_listID" + i, 0);
            // At saved level 14, for example, slot 0 comes from the template and slots 1 and 2
            // from tasks at their saved positions.
            MainTask t = tmpTasks[i] = (predefTask[i] != null) ? predefTask[i] : new MainTask(this.tasks[listId]);

            t.counter = SPlayerPrefs.GetFloat("ri_counter" + i);
            t.limmit = SPlayerPrefs.GetFloat("ri_limmit" + i);

            t.isPerSession = (SPlayerPrefs.GetInt("ri_isperSession" + i, 0) == 1);
            t.isCompleted = (SPlayerPrefs.GetInt("ri_completed" + i, 0) == 1);

            t.globTmpCounter = SPlayerPrefs.GetFloat("ri_globTmp" + i);

            // The cell is set from the slot here because GetPreDefTasks assigns none.
            t.cell = i;
            if (predefTask[i] == null)
            {
                // -1, written by Serrialize, means no sub task.
                int subID = SPlayerPrefs.GetInt("ri_subID" + i, 0);

                if (subID >= 0)
                {
                    // The saved value replaces whatever the copied catalog entry holds.
                    SubTask sub = subTasks[subID].Copy();
                    sub.value = SPlayerPrefs.GetInt("ri_subValue" + i, 0);
                    t.subTask = sub;
                }
                else
                {
                    t.subTask = null;
                }
            }

        }


        // Entries are appended to prevTasks, which is empty when this runs from AfterInitInstance.
        int preTaksCount = PlayerPrefs.GetInt("prevTasks");
        for (int i = 0; i < preTaksCount; i++)
        {

            PrevTaskInfo pInfo = new PrevTaskInfo((MainTask.Type)PlayerPrefs.GetInt("prevTask_tt" + i), (SubTask.Type)PlayerPrefs.GetInt("prevTask_st" + i),
                                                    (PlayerPrefs.GetInt("prevTask_ps" + i) == 1));

            prevTasks.Add(pInfo);
        }

        // Tasks are attached after construction, the same way the reward-only placeholders are
        // built.
        challenge = new Challenge(diff, rewards);

        challenge.task1 = tmpTasks[0];
        challenge.task2 = tmpTasks[1];
        challenge.task3 = tmpTasks[2];

        challenge.tasks = new MainTask[] { challenge.task1, challenge.task2, challenge.task3 };

        // Starts at 1, so for saved level 5, levels 1 to 4 get placeholders and BuildNextChallenge
        // returns those rather than generating tasks; level 0 is left uncached.
        for (int i = 1; i < diff; i++ )
        {
            BuildEmptyChallengeWithReward(i);
        }


        // Replaces the placeholder or adds the entry, so the saved level returns this restored
        // challenge.
        if (savedChallenges.ContainsKey(diff))
            savedChallenges[diff] = challenge;
        else
            savedChallenges.Add(diff, challenge);

    }


    /// <summary>
    /// Adds the frame only when the task's sub task has this type and its value equals the frame's
    /// value. The frame goes into the bucket at the task's cell, so two slots with the same sub
    /// type but different values count separately.
    /// </summary>
    private void _setToSubData(ref CheckerData currentData, int value, MainTask task, SubTask.Type type)
    {

        if(task.subTask != null && task.subTask.type == type && value == task.subTask.value)
            subHelper.subData[type][task.cell].Add(ref currentData);
    }

    /// <summary>
    /// Builds each catalog task's sub task pool from every sub task whose type is not in its ignore
    /// list. Dictionary.Add throws on a repeated key, so this must run once per catalog.
    /// </summary>
    private void MakeSubTasksForMainTaks()
    {
        foreach(MainTask task in tasks)
        {
            List<SubTask> list = new List<SubTask>();

            foreach(SubTask sub in subTasks)
            {
                int index = task.ignoredSubTask.FindIndex(x => x == sub.type);
                if (index < 0)
                    list.Add(sub);
            }

            subTasksFormainTask.Add(task.index, list);
        }
    }

    /// <summary>
    /// Mirrors the fixed-template branch of BuildNextChallenge for DeSerialize. It builds new tasks
    /// from the template slots with their limits and per-session flags, but sets no cells and keeps
    /// null slots; it returns three nulls when the level has no template.
    /// </summary>
    private MainTask[] GetPreDefTasks(int diff)
    {
        PredefChallange tmpChallange;
        Challenge currentChallenge = null;
        MainTask tmpTask1 = null;
        MainTask tmpTask2 = null;
        MainTask tmpTask3 = null;

        if (predefChallenge.TryGetValue(diff, out tmpChallange))
        {
            currentChallenge = tmpChallange.challange;

            tmpTask1 = (currentChallenge.task1 != null) ? new MainTask(currentChallenge.task1) : null;
            tmpTask2 = (currentChallenge.task2 != null) ? new MainTask(currentChallenge.task2) : null;
            tmpTask3 = (currentChallenge.task3 != null) ? new MainTask(currentChallenge.task3) : null;

            currentChallenge.difficulty = diff;

            if (tmpTask1 != null)
            {
                tmpTask1.ClearTmpData();

                tmpTask1.limmit = tmpChallange.task1Limit;
                tmpTask1.isLimmitBuilded = true;

                tmpTask1.isPerSession = tmpChallange.isperSession1;

            }

            if (tmpTask2 != null)
            {
                tmpTask2.ClearTmpData();
                tmpTask2.limmit = tmpChallange.task2Limit;
                tmpTask2.isLimmitBuilded = true;

                tmpTask2.isPerSession = tmpChallange.isperSession2;
            }

            if (tmpTask3 != null)
            {
                tmpTask3.ClearTmpData();
                tmpTask3.limmit = tmpChallange.task3Limit;
                tmpTask3.isLimmitBuilded = true;

                tmpTask3.isPerSession = tmpChallange.isperSession3;

            }
        }

        return new MainTask[] {tmpTask1, tmpTask2, tmpTask3};
    }

    /// <summary>
    /// Builds the catalog, the reward table and the fixed challenges, and the order matters.
    /// tutorCurve needs its keys before tasks use it. The sub task pools are built before the
    /// special helpers create more sub tasks, and rewardInfo must hold entries 0 to 8 before the
    /// templates read them.
    /// </summary>
    public void LoadTasks()
    {
        tutorCurve.AddKey(new Keyframe(0f, 1f));
        tutorCurve.AddKey(new Keyframe(1f, 1f));

        MainTask scoreTask = new MainTask(tasks,"ScoreMore", "Score {0} Points", 16000f, challengeGrovFactors[0], 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SCORE,     new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_TURN });
        MainTask distanceTask = new MainTask(tasks, "DistanceMore", "Run {0} Meters", 4500f, challengeGrovFactors[1], 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_DISTANCE, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_TURN });
        MainTask souleTask = new MainTask(tasks, "SoulMore", "Collect {0} Souls", 2800f, challengeGrovFactors[2], 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SOUL, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_TURN });
        MainTask pickUpTask = new MainTask(tasks, "PickUpMore", "Gather {0} Pick-ups", 15f, challengeGrovFactors[3], 0.4f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_PICK_UP, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_RUN_BY_SIDE });
        MainTask spendSoulTask = new MainTask(tasks, "SpendSoulMore", "Spend {0} Souls on Boost", 6000f, challengeGrovFactors[4], 0.6f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SPEND_SOUL, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_GEM_MAGNET, Type.TYPE_SUB_WHILE_GEM_SHILD, Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT, Type.TYPE_SUB_WHILE_MONSTER, Type.TYPE_SUB_WHILE_RUN_BY_SIDE, Type.TYPE_SUB_WHYLE_LOCATION, Type.TYPE_SUB_WHILE_CHARACTER, Type.TYPE_SUB_ANIM_FORM });
        MainTask shardTask = new MainTask(tasks, "ShardMore", "Pick Up {0} Shards", 20f, challengeGrovFactors[5], 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SHARDS, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_RUN_BY_SIDE });
        MainTask jumpTask = new MainTask(tasks, "JumpMore", "Jump {0} Times", 150f, challengeGrovFactors[5], 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_JUMP, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_RUN_BY_SIDE, Type.TYPE_SUB_WHILE_CHARACTER});
        MainTask slideTask = new MainTask(tasks, "SlideMore", "Slide {0} Times", 200f, challengeGrovFactors[5], 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SLIDE, new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_RUN_BY_SIDE, Type.TYPE_SUB_ANIM_FORM});
         
        // MakeMainTasks never makes always-total tasks per session.
        pickUpTask.isAlwaysTotal = true;
        spendSoulTask.isAlwaysTotal = true;

        shardTask.subTaskFactor = 0.15f;
        pickUpTask.subTaskFactor = 0.15f;

        scoreTask.isGrowByMultiplier = true;

        tutors[0] = new MainTask(null, "Tutor1", "Learn dodge moves", 1f, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_TUTOR1, new Type[] {} );
        tutors[1] = new MainTask(null, "Tutor2", "Learn how to collect souls", 1f, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_TUTOR2, new Type[] { } );
        tutors[2] = new MainTask(null, "Tutor3", "Release your inner beast", 1f, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_TUTOR3, new Type[] { } );

        tutors[0].isAlwaysTotal = true;
        tutors[1].isAlwaysTotal = true;
        tutors[2].isAlwaysTotal = true;

        SubTask runTask   = new SubTask(subTasks, "RunSubTask", "while running", Type.TYPE_SUB_RUN, 1f, false);
        SubTask jumpSubTask= new SubTask(subTasks, "JumpSubTask", "while jumping", Type.TYPE_SUB_JUMP, 0.1f , false);
        SubTask slideSubTask = new SubTask(subTasks, "SlideSubTask", "while sliding", Type.TYPE_SUB_SLIDE, 0.35f, false);
        SubTask turnTask = new SubTask(subTasks, "TurnSubTask", "while turn", Type.TYPE_SUB_TURN, 1f, false);
        SubTask magnetTask= new SubTask(subTasks, "MagnetSubTask", "with magnet active", Type.TYPE_SUB_WHILE_GEM_MAGNET, 0.1f , false);
        SubTask shildTask = new SubTask(subTasks, "ShildSubTask", "with shield active", Type.TYPE_SUB_WHILE_GEM_SHILD, 0.1f, false);
        SubTask godTask = new SubTask(subTasks, "RunNoLimitSubTask", "being immortal", Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT, 0.2f, false);
        SubTask monsterTask = new SubTask(subTasks, "MonsterSubTask", "with monster behind", Type.TYPE_SUB_WHILE_MONSTER, 0.1f, false);
        SubTask sideTask = new SubTaskWhileSide(subTasks, "SideSubTask", "close to {0} side", Type.TYPE_SUB_WHILE_RUN_BY_SIDE, 0.2f, true);
        SubTask landTask = new SubTaskLand(subTasks, "LocationSubTask", "being on {0} land", Type.TYPE_SUB_WHYLE_LOCATION, 0.2f, true);
        SubTask charter  = new SubTaskCharacter(subTasks, "CharacterSubTask", "with character {0}", Type.TYPE_SUB_WHILE_CHARACTER,    1f, true);
        SubTask animal   = new SubTaskAnimal(subTasks,  "AnimFormSubTask", "in {0} beast form", Type.TYPE_SUB_ANIM_FORM, 0.25f, true);

        // Windows are exclusive in MakeMainTasks. The monster sub task appears from level 15, the
        // jump sub task from 26 and the character sub task from 16; the side sub task appears up
        // to level 69.
        monsterTask.minDifficulty = 14;
        jumpSubTask.minDifficulty = 25;
        charter.minDifficulty = 15;

        sideTask.maxDifficulty = 70;

        //rewards
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Gems, 1, 5)
        });
        // Each Add takes the next internal difficulty: this entry serves level 1, after level 0's
        // gems, and the 26th entry, added last, serves level 25.
        rewardInfo.Add(new RewardInfo[]
        {
             new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.BoostBonus, 1)
        });
        rewardInfo.Add(new RewardInfo[]
        {
             new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[]
        {
             new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[]
        {
             new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
             new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Shield, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Magnet, 1)
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.SuperRun, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.BoostBonus, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Shield, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Magnet, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.SuperRun, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Shield, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.BoostBonus, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Magnet, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.SuperRun, 1),
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Shield, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.BoostBonus, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Magnet, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.SuperRun, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Shield, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.Magnet, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
         rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.BoostBonus, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, (int)PickUpType.SuperRun, 1),
        });
         rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Gems, 1, 1),
        });
        rewardInfo.Add(new RewardInfo[]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
        });

        // Runs before the templates below, so the sub tasks that MakeKeepAnimForm and
        // MakeRitchLandForm create with subTasks are not in any pool.
        MakeSubTasksForMainTaks();

        // Level 0 is the tutorial: three tutorial tasks, each with limit 1 and counted in total.
        predefChallenge[0] = new PredefChallange(new Challenge(
                                        0,
                                        tutors[0],
                                        tutors[1],
                                        tutors[2],
                                        rewardInfo[0]
                                        ),
                                        1,
                                        1,
                                        1, false, false, false);

        // The three numbers after each Challenge are the limits of slots 1 to 3, and the three
        // flags are their per-session settings. Level 1, for example, needs the mountain land
        // once, 6000 score and 100 souls.
        predefChallenge[1] = new PredefChallange(new Challenge(
                                        1,
                                        MakeRitchLandForm("Mountain", 2),
                                        scoreTask,
                                        souleTask,
                                        rewardInfo[1]
                                        ),
                                        1,
                                        6000,
                                        100
                                        , false, false, false);

        predefChallenge[2] = new PredefChallange(new Challenge(
                                        2,
                                        shardTask,
                                        souleTask,
                                        distanceTask,
                                        rewardInfo[2]
                                        ),
                                        5,
                                        500,
                                        1000, false, false, false);

        predefChallenge[3] = new PredefChallange(new Challenge(
                                        3,
                                        spendSoulTask,
                                        scoreTask,
                                        souleTask,
                                        rewardInfo[3]
                                        ),
                                        500,
                                        60000,
                                        350, false, false, true);

        // Only the template flags decide per-session state here; BuildNextChallenge overwrites the
        // value MakeKeepAnimForm sets.
        predefChallenge[4] = new PredefChallange(new Challenge(
                                        4,
                                        MakeKeepAnimForm(20, true),
                                        distanceTask,
                                        scoreTask,
                                        rewardInfo[4]
                                        ),
                                        20,
                                        800,
                                        40000, true, true, true);

        predefChallenge[5] = new PredefChallange(new Challenge(
                                        5,
                                        spendSoulTask,
                                        souleTask,
                                        distanceTask,
                                        rewardInfo[5]
                                        ),
                                        500,
                                        750,
                                        1000, false, false, false);

        predefChallenge[6] = new PredefChallange(new Challenge(
                                        6,
                                        shardTask,
                                        scoreTask,
                                        souleTask,
                                        rewardInfo[6]
                                        ),
                                        7,
                                        75000,
                                        400, false, false, true);

        predefChallenge[7] = new PredefChallange(new Challenge(
                                        7,
                                        spendSoulTask,
                                        MakeRitchLandForm("Lava", 3),
                                        souleTask,
                                        rewardInfo[7]
                                        ),
                                        750,
                                        1,
                                        900, false, false, false);

        predefChallenge[8] = new PredefChallange(new Challenge(
                                        8,
                                        MakeKeepAnimForm(40, true),
                                        distanceTask,
                                        MakeRitchLandForm("Snow", 4),
                                        rewardInfo[8]
                                        ),
                                        40,
                                        1500,
                                        1, false, true, false);

        // Templates from here have one slot. Their other two slots are generated at random, and
        // their rewards come from MakeReward, not from the rewardInfo[0] given here.
        predefChallenge[14] = new PredefChallange(new Challenge(
                                        14,
                                        MakeSoulWhileDead(Type.TYPE_END),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        10,
                                        0,
                                        0, false, false, false);

        predefChallenge[22] = new PredefChallange(new Challenge(
                                        22,
                                        MakeSoulWhileDead(Type.TYPE_END),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        10,
                                        0,
                                        0, true, true, true);

        predefChallenge[39] = new PredefChallange(new Challenge(
                                        39,
                                        MakeSoulWhileDead(Type.TYPE_END),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        200,
                                        0,
                                        0, false, false, false);

        // Passing a sub type gives the task the first catalog sub task of that type.
        predefChallenge[69] = new PredefChallange(new Challenge(
                                        69,
                                        MakeSoulWhileDead(Type.TYPE_SUB_WHILE_MONSTER),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        50,
                                        0,
                                        0, false, false, false);

        predefChallenge[27] = new PredefChallange(new Challenge(
                                        27,
                                        MakeKeepAnimForm(30, true),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        30,
                                        0,
                                        0, true, false, false);

        predefChallenge[28] = new PredefChallange(new Challenge(
                                        28,
                                        MakeGemsUsed(),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        3,
                                        0,
                                        0, false, false, false);

        predefChallenge[48] = new PredefChallange(new Challenge(
                                        48,
                                        MakeGemsUsed(),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        3,
                                        0,
                                        0, true, true, true);

        predefChallenge[78] = new PredefChallange(new Challenge(
                                        78,
                                        MakeGemsUsed(),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        6,
                                        0,
                                        0, false, false, false);

        predefChallenge[98] = new PredefChallange(new Challenge(
                                        98,
                                        MakeGemsUsed(),
                                        null,
                                        null,
                                        rewardInfo[0]
                                        ),
                                        6,
                                        0,
                                        0, true, true, true);
    }

    /// <summary>
    /// Builds a time task whose sub task has the any-animal-form type, so frames in any form add
    /// into that type's bucket 0. The fixed-challenge path overwrites both the limit and the
    /// per-session flag from the template.
    /// </summary>
    private MainTask MakeKeepAnimForm(int time, bool isPerSession)
    {
        MainTask task = new MainTask(null, "DistanceMore", "Keep animal form {0}s", time, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_WHILE_TIME, new Type[] { });
        SubTask sub = new SubTask(subTasks, "TMP_LocationSubTask", string.Empty, Type.TYPE_SUB_ANY_ANIM_FORM, 1f, true);

        sub.value = 0;

        task.isPerSession = isPerSession;

        task.subTask = sub;

        return task;
    }

    /// <summary>
    /// Builds a total-only task whose location sub task holds the land number, which _setToSubData
    /// compares against the frame's location; landStr only fills the text.
    /// </summary>
    private MainTask MakeRitchLandForm(string landStr, int land)
    {
        MainTask task = new MainTask(null, "RichMore", string.Format("Reach {0} Lands", landStr), 1f, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_DISTANCE, new Type[] { });
        SubTask sub = new SubTask(subTasks, "TMP_LocationSubTask", string.Empty, Type.TYPE_SUB_WHYLE_LOCATION, 1f, true);

        sub.value = land;


        task.isAlwaysTotal = true;

        task.subTask = sub;

        return task;
    }

    /// <summary>
    /// Returns a MainTaskGemsUsed without a sub task. It is created with a null list, so it stays
    /// out of the random catalog.
    /// </summary>
    private MainTask MakeGemsUsed()
    {
        MainTaskGemsUsed task = new MainTaskGemsUsed(null, "GemsUseMore", "Boost your beast with {0} gems", 1f, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_GEMS_USE, 
                                                            new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_GEM_MAGNET, 
                                                                         Type.TYPE_SUB_WHILE_GEM_SHILD, Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT, Type.TYPE_SUB_WHILE_MONSTER, 
                                                                         Type.TYPE_SUB_WHILE_RUN_BY_SIDE, Type.TYPE_SUB_WHYLE_LOCATION, Type.TYPE_SUB_WHILE_CHARACTER, Type.TYPE_SUB_ANIM_FORM });

        return task;
    }

    /// <summary>
    /// Builds a soul-at-death task outside the catalog. With TYPE_END, the default, it gets no sub
    /// task. Otherwise it takes the first subTasks entry of that type, which is the shared entry
    /// itself, or stays without one if no entry has that type.
    /// </summary>
    private MainTask MakeSoulWhileDead(Type subTaskType = Type.TYPE_END)
    {
        MainTask task = new MainTask(null, "SoulWhileDeadMore", "Collect {0} souls at the time of death", 1f, tutorCurve, 1f, CompareType.COMPARE_GREATER, MainTask.Type.TASK_SOUL_WHILE_FALL, 
                                                            new Type[] { Type.TYPE_SUB_RUN, Type.TYPE_SUB_JUMP, Type.TYPE_SUB_SLIDE, Type.TYPE_SUB_TURN, Type.TYPE_SUB_WHILE_GEM_MAGNET, 
                                                                         Type.TYPE_SUB_WHILE_GEM_SHILD, Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT, Type.TYPE_SUB_WHILE_MONSTER, 
                                                                         Type.TYPE_SUB_WHILE_RUN_BY_SIDE, Type.TYPE_SUB_WHYLE_LOCATION, Type.TYPE_SUB_WHILE_CHARACTER, Type.TYPE_SUB_ANIM_FORM });
        if(subTaskType != Type.TYPE_END)
        {
            foreach (SubTask sub in subTasks)
                if(sub.type == subTaskType)
                {
                    task.subTask = sub;
                    break;
                }
        }

        return task;
    }
}
