/*
 * Moves the runner each frame along the path laid by Core_GeneratorSc. PathDist grows with Speed,
 * and the world position is rebuilt from the start of the current straight, the heading and the
 * lane offset. When the generator holds a fork, a turn input near the fork's end turns both the
 * runner and the generator. Overrunning the fork uses up the shield or kills the runner, which
 * opens the resurrection window. Boost, jump, slide and form timers count down here and are copied
 * into Core_SesStatControlSc every frame.
 */
using System.Collections;
using UnityEngine;

// The runner: runs along the generator's path, follows the controls, runs boosts and the beast form,
// feeds the session stats, and falls when it misses a fork's turn.
public class Core_CharacterControllerSc : MonoBehaviour
{
    public bool Dead;
    /// <summary>
    /// ActivateBoost fires each of the four slots; a value that matches no case in its switch does
    /// nothing.
    /// </summary>
    public BoostPower[] ActiveBoostPowers = new BoostPower[4];
    public int ActiveBoostLevel;
    public float Boost_Magnet;
    public float Boost_InviRun;
    public float Boost_Shield;
    public bool RessRoads;
    public float StartSpeed = 1.2f;
    public float MaxSpeed = 2.4f;
    public float Acceleration = 0.01f;
    public float MeterScale = 10f;
    public float JumpTime = 0.6f;
    public float JumpHeight = 0.15f;
    public float BoostTime = 8f;
    public float FormLength = 8f;
    public float SlipTime = 5f;
    /// <summary>
    /// Set to 1 when a run starts. Each activation spends one charge, and a BoostRecharge slot
    /// gives one back.
    /// </summary>
    public int BoostCharges;
    /// <summary>
    /// Distance along the generator's path, in the same units as each tile's PathStart and Length.
    /// </summary>
    public float PathDist;
    /// <summary>
    /// SegStart and SegOrigin give the path distance and world position where the current straight
    /// began. ZPos is the sideways offset from that line.
    /// </summary>
    float Speed, ZPos, JumpT, SlideT, FormT, SlipT, SegStart;
    /// <summary>
    /// Uses the same 0..3 encoding as Core_GeneratorSc.Dir. Turn and TakeFork rotate it by the same
    /// rule, so the runner and the generator stay aligned.
    /// </summary>
    int Heading;
    Vector3 SegOrigin;
    bool Running;
    Core_ControlsSc CTL;
    Core_SesStatControlSc SST;
    Core_GeneratorSc GC;

    /// <summary>
    /// DeactivateSession writes to SST, so this lookup must run before any session call.
    /// </summary>
    void Start()
    {
        CTL = (Core_ControlsSc)GameObject.Find("GameControls").GetComponent(typeof(Core_ControlsSc));
        SST = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        GC = (Core_GeneratorSc)GameObject.Find("GeneratorControl").GetComponent(typeof(Core_GeneratorSc));
    }

    public IEnumerator ActivateSession()
    {
        // Clears the timers and flags left over from the previous run first.
        DeactivateSession();
        SST.ActiveCharacter = ((Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc))).ActiveChar;
        SegOrigin = GC.Origin;
        Speed = StartSpeed;
        BoostCharges = 1;
        Running = true;
        yield return null;
    }

    public void DeactivateSession()
    {
        Running = Dead = false;
        Boost_Magnet = Boost_InviRun = Boost_Shield = 0;
        PathDist = SegStart = ZPos = JumpT = SlideT = FormT = SlipT = 0;
        Heading = 0;
        SST.isJumping = SST.isSliding = SST.inForm = SST.SlipStatus = false;
    }

    public IEnumerator Resurrect()
    {
        // Puts the runner back at the start of the pending fork tile and gives a SlipTime grace
        // period. RessRoads stays true for half a second.
        if (GC.Fork) PathDist = GC.Fork.PathStart;
        Dead = false;
        SlipT = SlipTime;
        RessRoads = true;
        yield return new WaitForSeconds(0.5f);
        RessRoads = false;
    }

    public void Boost_AddShield(float t) { Boost_Shield += t; }
    public void Boost_AddInviRun(float t) { Boost_InviRun += t; }
    public void Boost_AddMagnet(float t) { Boost_Magnet += t; }

    // Takes the beast form for FormLength and fires every equipped boost.
    public void ActivateBoost()
    {
        // A boost needs a live run, no active form and at least one charge.
        if (!Running || Dead || FormT > 0 || BoostCharges <= 0) return;
        BoostCharges--;
        FormT = FormLength;
        // For example, with ActiveBoostLevel 2 and the default BoostTime, timed boosts last 8 + 4
        // = 12 s, and the bonus is 75 souls or 300 score.
        float t = BoostTime + 2 * ActiveBoostLevel;
        int bonus = 25 * (1 + ActiveBoostLevel);
        foreach (BoostPower p in ActiveBoostPowers)
        {
            switch (p)
            {
                case BoostPower.SoulBonus: SST.Souls += bonus; SST.SoulFrame += bonus; break;
                case BoostPower.ScoreBonus: SST.Bonus += bonus * 4; SST.BonusFrame += bonus * 4; break;
                case BoostPower.ShieldBoost: Boost_AddShield(t); break;
                case BoostPower.MagnetBoost: Boost_AddMagnet(t); break;
                case BoostPower.InviRunBoost: Boost_AddInviRun(t); break;
                case BoostPower.BoostRecharge: BoostCharges++; break;
                case BoostPower.SpeedDrop: Speed = StartSpeed; break;
            }
        }
    }

    /// <summary>
    /// Counts down and never goes below zero: Tick(0.3, 0.5) gives 0.
    /// </summary>
    static float Tick(float t, float dt) { return t > dt ? t - dt : 0; }

    void Update()
    {
        float dt = Time.deltaTime;
        // A zero deltaTime, as when paused, freezes the runner.
        if (!Running || Dead || dt <= 0) return;
        Boost_Magnet = Tick(Boost_Magnet, dt);
        Boost_InviRun = Tick(Boost_InviRun, dt);
        Boost_Shield = Tick(Boost_Shield, dt);
        FormT = Tick(FormT, dt);
        SlipT = Tick(SlipT, dt);
        // With the defaults, going from 1.2 to 2.4 at 0.01 per second takes 120 s. SpeedDrop
        // resets Speed to StartSpeed.
        Speed = Mathf.Clamp(Speed + Acceleration * dt, 0, MaxSpeed);
        float step = Speed * dt * (Boost_InviRun > 0 ? 1.5f : 1);
        PathDist += step;

        // fork: turn within TurnDistance of its end, or fall past it
        Tile fork = GC.Fork;
        if (fork)
        {
            // Distance still left on the fork tile; it is negative once the runner has passed the
            // tile's end.
            float left = fork.PathStart + fork.Length - PathDist;
            int dir = CTL.TurnLInput ? 1 : CTL.TurnRInput ? 2 : 0;
            // PowerTurn doubles the window: with TurnDistance 0.5, a turn is taken within 1.0 of
            // the end. Earlier input is ignored.
            if (dir != 0 && left <= CTL.TurnDistance * (CTL.PowerTurn ? 2 : 1)) Turn(fork, dir);
            else if (left < 0)
            {
                // With no forced roads and no shield, the overrun kills the runner. With a shield,
                // the whole shield is spent and the runner slips, then is turned right.
                if (GameInfo.ForceRoads <= 0 && Boost_Shield <= 0) { Die(); return; }
                if (GameInfo.ForceRoads <= 0) { Boost_Shield = 0; SST.ShieldUse++; SlipT = SlipTime; }
                Turn(fork, 2);
            }
        }

        // lane, jump, slide
        float d = CTL.TrgZPos - ZPos;
        // ZSpeed is scaled by 60 and the frame time, and eased by ZSmooth based on how far the
        // runner is from the target lane, measured in lane widths.
        float z = CTL.ZSpeed * 60 * dt * CTL.ZSmooth.Evaluate(Mathf.Abs(d) / CTL.ZWidth);
        // Snaps to the target when it is within one step, so the runner never overshoots.
        ZPos = Mathf.Abs(d) <= z ? CTL.TrgZPos : ZPos + (d > 0 ? z : -z);
        // Jumping cancels a slide and sliding cancels a jump, so only one of them runs at a time.
        if (CTL.JumpInput && JumpT <= 0) { JumpT = JumpTime; SlideT = 0; SST.Jumps++; }
        if (CTL.SlideInput && SlideT <= 0) { SlideT = CTL.SlidingTime; JumpT = 0; }
        JumpT = Tick(JumpT, dt);
        SlideT = Tick(SlideT, dt);
        float f = JumpT / JumpTime;

        // Dir(Heading + 1) points to the runner's right, so a positive ZPos moves it to the left.
        Vector3 pos = SegOrigin + Core_GeneratorSc.Dir(Heading) * (PathDist - SegStart) + Core_GeneratorSc.Dir(Heading + 1) * -ZPos;
        // f falls from 1 to 0 during a jump, so the height 4f(1 - f) times JumpHeight peaks at
        // JumpHeight when f = 0.5.
        pos.y += JumpHeight * 4 * f * (1 - f);
        transform.position = pos;
        transform.eulerAngles = new Vector3(0, Heading * 90, 0);

        // Path distance scaled to meters: with the defaults, a step of 0.024 adds 0.24 m.
        float meters = step * MeterScale;
        SST.Distance += meters;
        SST.DistanceFrame += meters;
        SST.isJumping = JumpT > 0;
        SST.isSliding = SlideT > 0;
        SST.inForm = FormT > 0;
        SST.SlipStatus = SlipT > 0; // slipped: a fall survived a moment ago, the monster behind
        SST.isMagnet = Boost_Magnet > 0;
        SST.isShild = Boost_Shield > 0;
        SST.isRunNoLimit = Boost_InviRun > 0;
        SST.CharacterZPos = ZPos;
        if (FormT > 0) { SST.FormTime += dt; SST.FormDistance += meters; }
    }

    void Turn(Tile fork, int dir)
    {
        SegOrigin = fork.EndPos;
        // Starts the new straight exactly at the fork's end, even when the runner had overrun it.
        SegStart = PathDist = fork.PathStart + fork.Length;
        // Left (1) adds 3, which is one quarter-turn the other way; right (2) adds 1. For example,
        // heading 0 turning left gives 3 (-X).
        Heading = (Heading + (dir == 1 ? 3 : 1)) % 4;
        GC.TakeFork(dir);
        SST.isTurn = true;
    }

    /// <summary>
    /// Clears jump and slide, then opens the resurrection window. While Dead is set, Update does
    /// nothing.
    /// </summary>
    void Die()
    {
        Dead = true;
        JumpT = SlideT = 0;
        SST.isJumping = SST.isSliding = false;
        Menu_GuiRessurectSc rw = (Menu_GuiRessurectSc)GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
        rw.fixVar = 0;
        rw.StartCoroutine(rw.CallRessurectionGui());
    }
}
