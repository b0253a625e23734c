/*
 * Runs the tutorial steps not yet done, one after another. Each step waits StepDelay, then does
 * its setup once. It is marked done in PlayerPrefs when the run state shows the move it asks for.
 * Ending the run stops it.
 */
using UnityEngine;

// The level 1 tutorial, one step after another ("Tut_1".."Tut_3"): dodge moves, souls to collect,
// then the morph splash and the beast form.
public class Core_TutorialControlSc : MonoBehaviour
{
    public bool TutorialActive;
    public TutScript Step;
    public float StepDelay = 2f;
    public int TutorialSouls = 30;
    float Timer;
    bool StepShown;
    Core_SesStatControlSc SST;

    public void IniTutorial()
    {
        SST = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        Timer = 0;
        StepShown = false;
        Step = TutScript.CompleteTut1;
        while (Step <= TutScript.CompleteTut3 && PlayerPrefs.GetInt("Tut_" + (int)Step) == 1) Step++;
        TutorialActive = Step <= TutScript.CompleteTut3;
    }

    void Update()
    {
        if (!TutorialActive) return;
        // Once the run ends, the tutorial stays off until IniTutorial is called again.
        if (!GameInfo.SessionInProgress) { TutorialActive = false; return; }
        Timer += Time.deltaTime;
        if (Timer < StepDelay) return;
        if (!StepShown)
        {
            StepShown = true;
            // Step 2 adds TutorialSouls to the coins still to be placed; step 3 opens the morph
            // splash.
            if (Step == TutScript.CompleteTut2) GameInfo.CoinControl.CoinsForPlasement += TutorialSouls;
            if (Step == TutScript.CompleteTut3) ((TempPauseBtn)FindObjectOfType(typeof(TempPauseBtn))).IniTutMorphSplash();
        }
        // Step 1 needs a jump or slide, step 2 any souls this run, step 3 the beast form.
        bool done = Step == TutScript.CompleteTut1 ? SST.isJumping || SST.isSliding : Step == TutScript.CompleteTut2 ? SST.Souls > 0 : SST.inForm;
        if (!done) return;
        PlayerPrefs.SetInt("Tut_" + (int)Step, 1);
        Step++;
        Timer = 0;
        StepShown = false;
        TutorialActive = Step <= TutScript.CompleteTut3;
    }
}
