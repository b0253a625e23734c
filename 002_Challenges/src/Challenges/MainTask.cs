/*
 * A task is created as a template in a list, copied for each challenge and given a limit scaled by
 * difficulty. It is then checked against run data. CheckTask reads either the controller's
 * whole-run sums or the sub-task's own bucket and picks the field named by type. It marks the task
 * done once the counter reaches the limit. Between runs, UpdateTmpData commits progress and
 * ClearTmpData rolls it back, so multi-run tasks build up through globTmpCounter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ChallengeCheckers;

// One of a challenge's three tasks: reach limmit in one run (isPerSession) or over several runs.
public class MainTask
{
    // Saved as int: keep the order.
    public enum Type
    {
        TASK_SCORE,
        TASK_DISTANCE,
        TASK_SOUL,
        TASK_PICK_UP,
        TASK_SPEND_SOUL,
        TASK_SHARDS,
        TASK_JUMP,
        TASK_SLIDE,
        TASK_TUTOR1,
        TASK_TUTOR2,
        TASK_TUTOR3,
        TASK_WHILE_TIME,
        TASK_GEMS_USE,
        TASK_SOUL_WHILE_FALL,
        SoulShard = TASK_SHARDS
    }

    public int index = -1;
    public string message;
    public float baseLimit;
    public AnimationCurve growFactor;
    public float chance;
    public CompareType compare;
    public Type type;
    public List<SubTask.Type> ignoredSubTask;
    public bool isAlwaysTotal;
    public float subTaskFactor;     // least share of the limit kept under a sub-task
    public bool isGrowByMultiplier;
    public SubTask subTask;
    public bool isPerSession;

    public int cell;
    public float counter;
    public float limmit;
    public float globTmpCounter;    // progress committed by earlier runs (total tasks)
    public bool isCompleted;
    public bool isLimmitBuilded;

    public MainTask(List<MainTask> list, string name, string message, float baseLimit, AnimationCurve growFactor, float chance, CompareType compare, Type type, SubTask.Type[] ignoredSubTasks)
    {
        this.message = message;
        this.baseLimit = baseLimit;
        this.growFactor = growFactor;
        this.chance = chance;
        this.compare = compare;
        this.type = type;
        ignoredSubTask = new List<SubTask.Type>(ignoredSubTasks);
        if (list != null)
        {
            list.Add(this);
            // index is the template's place in the list, and the copy constructor carries it over.
            index = list.Count - 1;
        }
    }

    // A fresh task from a template: same definition, no progress, no limit.
    public MainTask(MainTask other)
    {
        index = other.index;
        message = other.message;
        baseLimit = other.baseLimit;
        growFactor = other.growFactor;
        chance = other.chance;
        compare = other.compare;
        type = other.type;
        // The list and the sub-task are shared with the template by reference, so changing them on
        // one task changes the other.
        ignoredSubTask = other.ignoredSubTask;
        isAlwaysTotal = other.isAlwaysTotal;
        subTaskFactor = other.subTaskFactor;
        isGrowByMultiplier = other.isGrowByMultiplier;
        subTask = other.subTask;
        isPerSession = other.isPerSession;
    }

    public void BuildLimmit(int diff)
    {
        // Example: with baseLimit 500 at diff 50 the curve is read at 0.5. If that gives 2, l is
        // 1000. With a sub-task of chance 0.3 and subTaskFactor 0.5, the larger, 0.5, applies,
        // giving 500.
        float l = baseLimit * growFactor.Evaluate(diff / Challenge.LVL_TO_GROWFACTOR);
        if (isGrowByMultiplier)
            l *= GameObject.Find("BoostData").GetComponent<Core_BoostDataSc>().GetPickUpPower(5);
        if (subTask != null)
            l *= Math.Max(subTask.chance, subTaskFactor);
        // The limit is at least 1, and Math.Round rounds halves to even, so 2.5 becomes 2.
        limmit = Math.Max(1f, (float)Math.Round(l));
        isLimmitBuilded = true;
    }

    public void CheckTask()
    {
        if (isCompleted) return;

        ChallengeController cc = Singleton<ChallengeController>.Instance;
        // A sub-task reads its own bucket: per-cell types index by this task's cell, and the
        // others share slot 0.
        CheckerData d = subTask == null ? cc.challengeData
                      : cc.subHelper.subData[subTask.type][SubTask.IsPerCell(subTask.type) ? cell : 0];
        float v = ValueOf(ref d);
        // Example: with globTmpCounter 300 and a run value of 120, a total task shows 420 and a
        // one-run task shows 120.
        counter = isPerSession ? v : globTmpCounter + v;
        // Once set, isCompleted stays set, and the early return above freezes the counter.
        if (compare == CompareType.COMPARE_GREATER && counter >= limmit)
            isCompleted = true;
    }

    float ValueOf(ref CheckerData d)
    {
        switch (type)
        {
            case Type.TASK_SCORE: return d.score;
            case Type.TASK_DISTANCE: return d.distance;
            case Type.TASK_SOUL: return d.collectSouls;
            case Type.TASK_PICK_UP: return d.collectPickUps;
            case Type.TASK_SPEND_SOUL: return d.spendSouls;
            case Type.TASK_SHARDS: return d.gatherShards;
            case Type.TASK_JUMP: return d.jumps;
            case Type.TASK_SLIDE: return d.slides;
            case Type.TASK_TUTOR1: return d.tutorTask1;
            case Type.TASK_TUTOR2: return d.tutorTask2;
            case Type.TASK_TUTOR3: return d.tutorTask3;
            case Type.TASK_WHILE_TIME: return d.spendTime;
            case Type.TASK_GEMS_USE: return d.gems;
            case Type.TASK_SOUL_WHILE_FALL: return d.soulWhileDead;
            default: return 0f;
        }
    }

    // Commits this run before the controller zeroes its sums; a one-run task starts again from 0.
    public void UpdateTmpData()
    {
        if (isCompleted) return;
        // A one-run task commits 0, so the next run starts from nothing.
        if (isPerSession)
            counter = 0;
        // For a total task counter already includes globTmpCounter, so this stores the new total,
        // such as 420.
        globTmpCounter = counter;
    }

    // Drops progress not yet committed.
    public void ClearTmpData()
    {
        if (!isCompleted)
            counter = isPerSession ? 0 : globTmpCounter;
    }

    public float GetTaskProgress()
    {
        if (isCompleted) return 1f;
        // A limit of 0, as on a task whose limit is not built, reads as no progress instead of a
        // division by zero.
        return limmit > 0 ? Mathf.Clamp01(counter / limmit) : 0f;
    }

    public string GetMessage()
    {
        // message is a format string; its {0} receives the rounded limit.
        string msg = string.Format(message, (int)Math.Round(limmit));
        string sub = subTask == null ? "" : subTask.GetMessage();
        if (sub.Length > 0)
            msg += " " + sub;
        return isPerSession ? msg + " in one run" : msg;
    }

    public bool IsGemsTask()
    {
        // A completed gem task no longer counts as one.
        return type == Type.TASK_GEMS_USE && !isCompleted;
    }
}
