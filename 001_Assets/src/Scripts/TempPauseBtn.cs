/*
 * Runs the in-session pause flow. The pause button or Escape shows a back plate with session stats
 * and next-level objectives, and drives GameInfo.TimeFlow toward zero. Resuming hides the menu at
 * once but keeps time frozen for one real-time second before TimeFlow eases back toward 1; pausing
 * again within that second cancels the resume. While paused, the menu button or Escape opens a
 * confirmation popup: its first button ends the session with an instant resume, and its second
 * just closes the popup. A tutorial morph splash reuses the same time freeze without showing the
 * menu.
 */
using UnityEngine;
using System.Collections;

public class TempPauseBtn : MonoBehaviour {
    private bool Switch = false;
    /// <summary>
    /// A public mirror of GameInfo.TimeFlow, copied at the end of each UpdateTime.
    /// </summary>
    public float TimeScale = 1;
    /// <summary>
    /// When true, UpdateTime drives TimeFlow to 0; when false, it eases TimeFlow back to 1.
    /// </summary>
    private bool PouseTimeSwitch = false;
    private Camera Cam;
    
    public bool DebugSwitch = false;

    private Core_CharacterControllerSc CC;
    private Core_SceneControlSc SC;

    /// <summary>
    /// The objects are looked up by name, so the scene must contain CharacterController, GuiCamera
    /// and SceneControl. WaitForSeconds counts scaled time, so ScalePauseWindow runs one second
    /// later.
    /// </summary>
    public IEnumerator Start () {
        CC = (GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc)) as Core_CharacterControllerSc);
        Cam = GameObject.Find("GuiCamera").camera;
        SC = (GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc)) as Core_SceneControlSc);

        ConfPop.SetActive(false);

        yield return new WaitForSeconds(1);
        ScalePauseWindow();
    }

    public void Update () {
        if(GameInfo.SessionInProgress) {
            UpdateBtns();
            UpdateTime();
        }
    }

    public void UpdateTime () {
        // instant pause and delayed un-pause.
        if(PouseTimeSwitch) {
            if(GameInfo.TimeFlow > 0.00001f) {
                // At 60 fps the lerp factor is about 0.33, so TimeFlow goes 1 → 0.67 → 0.44 → 0.30
                // → 0.20 → 0.13 → 0.09 and is then snapped to 0, about six frames in all.
                GameInfo.TimeFlow = Mathf.Lerp(GameInfo.TimeFlow, 0, Time.deltaTime * 20);
                if(GameInfo.TimeFlow < 0.1f) {
                    GameInfo.TimeFlow = 0; 
                }
            }
        } else {
            if(GameInfo.TimeFlow < 0.1f) { // overcomed frame-skip
                GameInfo.TimeFlow = 0.1f;
            }
            if(GameInfo.TimeFlow > 0.9f) { // miss interpolation
                GameInfo.TimeFlow = 1;
            }
            // At 60 fps TimeFlow closes about 3% of its gap to 1 each frame. Starting from 0.1, it
            // passes 0.9 after roughly 65 frames and then snaps to 1.
            GameInfo.TimeFlow = Mathf.Lerp(GameInfo.TimeFlow, 1, Time.deltaTime * 2);
        }

        TimeScale = GameInfo.TimeFlow;
    }






/////////// StartBtn
    public Menu_BtnSc pauseBtn;
    public Menu_BtnSc resBtn;
    public Menu_BtnSc menuBtn;
    public GameObject TutAnims;
    public Core_TutorialControlSc Tutorial;

    public GameObject ConfPop;
    public Menu_BtnPopSc[] ConfBtns;
    /// <summary>
    /// True while the leave-session popup is open; button handling then goes to ConfBtns only.
    /// </summary>
    private bool confirmation = false;
    /// <summary>
    /// Set when Escape opens the pause menu, so the same keypress does not also open the
    /// confirmation popup later in the same UpdateBtns call. It is cleared at the end of every
    /// call.
    /// </summary>
    private bool clickSwitch = false;
    private bool releaseBlock = false;
    /// <summary>
    /// Set by IniPauseMenu to abort a resume countdown that is already running.
    /// </summary>
    public bool PuseReleaseCancel = false;

    public Transform SourceScale;
    public GameObject MorphGO;
    public Menu_BtnPopSc MorphBtn;
    /// <summary>
    /// True while the tutorial morph splash holds time frozen.
    /// </summary>
    private bool MorphSplashActive = false;

    public Transform Menu_BackPlate;
    private bool MenuActive = false;

    // session stat 
    private Core_SesStatControlSc SS;
    private Core_LevelControlSc LC;
    public Transform[] MenuElements; //0:score; 1:souls; 2:distance; 
    public Menu_ObjectiveDisplaySc[] ObjectiveDisplay;

    // side element
    public Transform[] sideElements;

    public void UpdateBtns() {
        if(confirmation) {
            // Confirming leaves the session: it releases the pause instantly, closes the resurrect
            // window and deactivates the session.
            if(ConfBtns[0].Active) {
                ConfBtns[0].Active = false;
                confirmation = false;
                GameInfo.BtnBlock = false;
                ConfPop.SetActive(false);
                StartCoroutine(PauseRelease(true));
                (GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc)) as Menu_GuiRessurectSc).DeactivateGui();
                SC.DeactivateSession(true);
            }
            if(ConfBtns[1].Active) {
                ConfBtns[1].Active = false;
                ConfPop.SetActive(false);
                confirmation = false;
                GameInfo.BtnBlock = false;
            }
        }

        if(!confirmation) {
            // Pausing needs the pause button to be visible and the character to be alive. Because
            // IniPauseMenu hides that button, Escape in a later frame falls through to the
            // confirmation branch instead.
            if(pauseBtn.gameObject.active == true) if(pauseBtn.Active || Input.GetKeyDown(KeyCode.Escape)) if(!CC.Dead) {
                pauseBtn.Active = false;
                IniPauseMenu();
                clickSwitch = true;
            }
            if(menuBtn.Active || Input.GetKeyDown(KeyCode.Escape)) if(!clickSwitch) if(!CC.Dead) {
                menuBtn.Active = false;
                // BtnBlock stays true until one of the confirmation buttons clears it.
                GameInfo.BtnBlock = true;
                ConfPop.SetActive(true);
                confirmation = true;
            }
            if(resBtn.Active) {
                resBtn.Active = false;
                PauseRelease();
            }
        }

        // Closing the splash resumes time at once, with no one-second countdown.
        if(MorphSplashActive) if(MorphBtn.Active) {
            MorphBtn.Active = false;
            DeactivateTutMorphSplash();
        }

        clickSwitch = false;
    }

    public void PauseRelease () { StartCoroutine(PauseRelease(false)); }

    // total duration: 1 sec
    public IEnumerator PauseRelease (bool fast) {
        PuseReleaseCancel = false;
        DeactivatePauseMenu();
        
        if(!fast) {
            float realtimeTimer = Time.realtimeSinceStartup;
            while(realtimeTimer + 1 > Time.realtimeSinceStartup) {
                yield return null;
                if(PuseReleaseCancel) {break;}
            }
                
            // A break caused by a re-pause leaves the switch set, so time stays frozen under the
            // new menu.
            if(!PuseReleaseCancel) {PouseTimeSwitch = false;}
        }
        
        if(fast) {
            GameInfo.TimeFlow = 1;
            PouseTimeSwitch = false;
        }
    }

    public void ScalePauseWindow () {
        // This scales the plate with the camera's orthographic size. For example, a source scale
        // of 0.2 with a size of 5 gives a uniform scale of 1.
        float size = SourceScale.localScale.x * Cam.orthographicSize;
        Menu_BackPlate.localScale = new Vector3(size, size, size);
        Vector3 platePosition = Menu_BackPlate.localPosition;
        platePosition.y = SourceScale.localPosition.y * Cam.orthographicSize; // scale help
        Menu_BackPlate.localPosition = platePosition;
    }

    public void IniPauseMenu () {
        Menu_BackPlate.gameObject.SetActive(true);
        ApplayMenuData();
        PouseTimeSwitch = true;
        resBtn.gameObject.SetActive(true);
        menuBtn.gameObject.SetActive(true);
        pauseBtn.gameObject.SetActive(false);
        // Any countdown left over from an earlier resume sees this flag and stops without
        // unfreezing time.
        PuseReleaseCancel = true;
        ConfPop.SetActive(false);
        if(Tutorial.TutorialActive) TutAnims.SetActive(false);
    }

    public void IniTutMorphSplash () {
        MorphGO.gameObject.SetActive(true);
        PouseTimeSwitch = true;
        MorphSplashActive = true;
        pauseBtn.gameObject.SetActive(false);
        if(Tutorial.TutorialActive) TutAnims.SetActive(false);
    }

    public void DeactivateTutMorphSplash () {
        MorphGO.gameObject.SetActive(false);
        PouseTimeSwitch = false;
        MorphSplashActive = false;
        pauseBtn.gameObject.SetActive(true);
        if(Tutorial.TutorialActive) TutAnims.SetActive(true);
    }

    public void DeactivatePauseMenu () {
        Menu_BackPlate.gameObject.SetActive(false);
        resBtn.gameObject.SetActive(false);
        menuBtn.gameObject.SetActive(false);
        pauseBtn.gameObject.SetActive(true);
        if(Tutorial.TutorialActive) TutAnims.SetActive(true);
    }

    public void ApplayMenuData () {
        // The stat and level controllers are fetched on first use and cached.
        if(!SS) {SS = (GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)) as Core_SesStatControlSc);}
        if(!LC) {LC = (GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc)) as Core_LevelControlSc);}

        (MenuElements[0].GetComponent(typeof(TextMesh)) as TextMesh).text = SS.ScoreSum.ToString(); // score
        (MenuElements[1].GetComponent(typeof(TextMesh)) as TextMesh).text = SS.Souls.ToString();
        (MenuElements[2].GetComponent(typeof(TextMesh)) as TextMesh).text = Mathf.FloorToInt(SS.Distance.GetValue()).ToString() + " m";
        (MenuElements[3].GetComponent(typeof(TextMesh)) as TextMesh).text = "Level " + LC.PlayerLevel.ToString() + " Progress:";
        (MenuElements[4].GetComponent(typeof(TextMesh)) as TextMesh).text = "Level " + LC.PlayerLevel.ToString() + " Progress:";

        int i;
        MainTask task;
        // Objectives shown are those of the next level (PlayerLevel + 1). ObjectiveDisplay needs
        // at least as many entries as that level has tasks.
        for(i = 0; i < LC.GetLevelData(LC.PlayerLevel+1).LevelChallange.tasks.Length; i++) {
            task = LC.GetLevelData(LC.PlayerLevel+1).LevelChallange.tasks[i];
            ObjectiveDisplay[i].DisplayObjective(task.GetMessage(), task.counter, task.limmit, i);
        }

        // The side elements and sound buttons are pinned to the left and right screen edges, with
        // the side elements inset by 0.05 world units.
        Vector3 position = sideElements[2].position;
        position.x = Cam.ViewportToWorldPoint( new Vector3(0,0,0) ).x;
        sideElements[2].position = position;
        position = sideElements[0].position;
        position.x = Cam.ViewportToWorldPoint( new Vector3(0,0,0) ).x + 0.05f;
        sideElements[0].position = position;
        position = sideElements[1].position;
        position.x = Cam.ViewportToWorldPoint( new Vector3(1,0,0) ).x - 0.05f;
        sideElements[1].position = position;
        position = Menu_BackPlate.FindChild("SounBtns").position;
        position.x = Cam.ViewportToWorldPoint( new Vector3(1,0,0) ).x;
        Menu_BackPlate.FindChild("SounBtns").position = position;

        // These clamps override the edge pinning so the side elements stay at least 0.26 local
        // units on their side of the parent, even on narrow screens.
        if ( sideElements[0].localPosition.x < 0.26f) {
            Vector3 localPosition = sideElements[0].localPosition;
            localPosition.x = 0.26f;
            sideElements[0].localPosition = localPosition;
        }
        if ( sideElements[1].localPosition.x > -0.26f) {
            Vector3 localPosition = sideElements[1].localPosition;
            localPosition.x = -0.26f;
            sideElements[1].localPosition = localPosition;
        }

    }
}
