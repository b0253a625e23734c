using UnityEngine;

// The level 1 tutorial: jump, slide and turn (saved as "Tut_1".."Tut_3"), then the morph splash.
public class Core_TutorialControlSc : MonoBehaviour
{
    public bool TutorialActive;
    public TutScript Step;
    public float StepDelay = 2f;
    float Timer;
    Core_SesStatControlSc SST;

    public void IniTutorial()
    {
        SST = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        TutorialActive = true;
        Timer = 0;
        Step = TutScript.CompleteTut1;
        while (Step < TutScript.Morph && PlayerPrefs.GetInt("Tut_" + (int)Step) == 1) Step++;
    }

    void Update()
    {
        if (!TutorialActive) return;
        if (!GameInfo.SessionInProgress) { TutorialActive = false; return; }
        Timer += Time.deltaTime;
        if (Timer < StepDelay) return;
        if (Step == TutScript.Morph)
        {
            ((TempPauseBtn)FindObjectOfType(typeof(TempPauseBtn))).IniTutMorphSplash();
            Step = TutScript.EndTutorial;
            TutorialActive = false;
            return;
        }
        bool done = Step == TutScript.CompleteTut1 ? SST.isJumping : Step == TutScript.CompleteTut2 ? SST.isSliding : GameInfo.PlayerSc.Turns > 0;
        if (!done) return;
        PlayerPrefs.SetInt("Tut_" + (int)Step, 1);
        Step++;
        Timer = 0;
    }
}
