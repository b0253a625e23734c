/*
 * Drives a two-tab level menu. It shows the current and next player level, a row of progress dots
 * with three stars, six pick-up status panels, and the next level's reward tiles and objectives.
 * CheckInitialize looks up the scene controllers and button looks once. Ini then resets to tab 0
 * and refreshes every panel. Each frame, Update polls the two tab buttons and, while tab 0 is
 * shown, redraws the dots and stars from TrgDots. UpdateLevelStatus turns objective progress into
 * a dot target, writes the labels and starts the UpdateRewards coroutine, which rebuilds the
 * reward tiles and then the objective list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class RevardTicket
{
    /// <summary>
    /// Resource name under Menu/BoostIcons/ that UpdateRewards loads as the tile texture.
    /// </summary>
    public string TextureS;
    public string Description;
    /// <summary>
    /// Zero hides the tile's level badge; any other value shows Level + 1.
    /// </summary>
    public int Level;
}

[System.Serializable]
public class Menu_LevelIndiSc : MonoBehaviour
{
    //-dots-----------
    public MeshFilter[] Dots;
    public Mesh[] DotM;
    //-stars------
    public bool[] StarStatus = new bool[3];
    public MeshFilter[] Stars;
    public Mesh[] StarsM;
    //-Text-------
    public TextMesh[] CurLevel;
    public TextMesh[] NextLevel;
    public TextMesh[] LevelRewardText;
    //---------------
    public int TrgDots;
    private int CurrentDots;
    private float DorAnimTimer;

    private Core_LevelControlSc LC;
    private Core_BoostDataSc BD;
    private Core_CharacteReaderSc CR;
    private Core_ObjectiveTrackerSc OT;
    /// <summary>
    /// Tiles created by the last UpdateRewards run, kept so the next run can destroy them before
    /// building new ones.
    /// </summary>
    private List<Transform> RewardObjects = new List<Transform>();
    private Camera MenuCam;
    public GameObject RewardObj;
    public Collider[] DebugBtn;
    public Menu_ObjectiveDisplaySc[] ObjectiveDisplay;
    public Menu_BtnSc[] Btns;
    public GameObject[] submenus;
    public int CurrentSubmenu;
    public Transform[] PickUpStatusHolders;
    /// <summary>
    /// Mat1/Col1 and Mat2/Col2 are the starting material and text colour of buttons 0 and 1. They
    /// are captured on the first CheckInitialize, so the scene's initial button look defines both
    /// tab states.
    /// </summary>
    private Material Mat1;
    private Material Mat2;
    private Color32 Col1;
    private Color32 Col2;
    public Transform characterNameInCharacterView;

    public void Start()
    {       
        CheckInitialize();
    }

    public void Ini()
    {
        // ChangeMenus runs CheckInitialize before UpdateLevelStatus reads LC and OT, so this order
        // also works if Ini is called before Start.
        CurrentSubmenu = 0;
        ChangeMenus();
        UpdatePickUpStatus();
        SwapBtnMat(false);
        UpdateLevelStatus(LC.PlayerLevel, OT.GetProgress());
        UpdateName();
    }

    public void ChangeMenus()
    {
        CheckInitialize();
        // Tab 0 gives button 0 the colour button 1 started with, and tab 1 restores the starting
        // colours; any other CurrentSubmenu value changes nothing.
        if (CurrentSubmenu == 0)
        {
            submenus[1].SetActive(false);
            submenus[0].SetActive(true);

            ((TextMesh)Btns[1].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = Col1;
            ((TextMesh)Btns[0].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = Col2;

        }
        if (CurrentSubmenu == 1)
        {
            submenus[1].SetActive(true);
            submenus[0].SetActive(false);


            ((TextMesh)Btns[1].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = Col2;
            ((TextMesh)Btns[0].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = Col1;
        }
    }

    //-----------------------------------
    public void Update()
    {
        // Dots and stars refresh only while tab 0 is visible, but the buttons are polled on every
        // frame.
        if (CurrentSubmenu == 0)
        {
            UpdateDots();
            UpdateStars();
        }
        Updatebtns();
    }
    //-----------------------------------
    public void DebugBtns()
    {
    }
    //-----------------------------------
    public IEnumerator AnimNextLevel()
    {
        // UpdateDots copies TrgDots into CurrentDots only while tab 0 is shown, so this loop waits
        // for a frame with that tab open. After that, the level is recalculated and the dots drop
        // back to zero through progress 0.
        TrgDots = 14;
        while (CurrentDots != 14)
        {
            yield return null;
        }
        LC.CalculateLevel();
        UpdateLevelStatus(LC.PlayerLevel, 0);
    }
    //----------
    public void CheckInitialize()
    {
        // Uses LC as the marker that every lookup has been done; the lookups fail if the named
        // scene objects are absent.
        if (!LC)
        {
            LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
            BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
            CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
            OT = (Core_ObjectiveTrackerSc)GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));

            MenuCam = GameObject.Find("Menu Camera").camera;

            // Reading renderer.material gives each button its own material instance, which
            // SwapBtnMat later swaps between the two buttons.
            Mat1 = Btns[0].transform.renderer.material;
            Mat2 = Btns[1].transform.renderer.material;

            Col1 = ((TextMesh)Btns[0].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color;
            Col2 = ((TextMesh)Btns[1].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color;

        }
    }
    //----------
    public void UpdateLevelStatus(int TrgLev, int Prog)
    {            

        // Maps progress 0, 1, 2 and 3 to 0, 5, 7 and 14 dots; with star thresholds of 5, 7 and 9,
        // this lights one, two or all three stars. Any other value leaves TrgDots as it was.
        if (Prog == 0)
            TrgDots = 0;
        if (Prog == 1)
            TrgDots = 5;
        if (Prog == 2)
            TrgDots = 7;
        if (Prog == 3)
            TrgDots = 14;


        // Labels come from LC.PlayerLevel. For example, level 4 gives "Lv 4", "Lv 5", "Level 4
        // Rituals:" and "Level 5 Rewards:"; each pair of TextMeshes gets the same text.
        CurLevel[0].text = "Lv " + LC.PlayerLevel;
        CurLevel[1].text = "Lv " + LC.PlayerLevel;
        NextLevel[0].text = "Lv " + (LC.PlayerLevel + 1);
        NextLevel[1].text = "Lv " + (LC.PlayerLevel + 1);

        LevelRewardText[0].text = "Level " + LC.PlayerLevel + " Rituals:";
        LevelRewardText[1].text = "Level " + LC.PlayerLevel + " Rituals:";
        LevelRewardText[2].text = "Level " + (LC.PlayerLevel + 1) + " Rewards:";
        LevelRewardText[3].text = "Level " + (LC.PlayerLevel + 1) + " Rewards:";

        // Re-shows the reward headers and hides the Level_Max markers found under the parent of
        // LevelRewardText[3].
        LevelRewardText[2].renderer.enabled = true;
        LevelRewardText[3].renderer.enabled = true;

        LevelRewardText[3].transform.parent.FindChild("Level_Max").renderer.enabled = false;
        LevelRewardText[3].transform.parent.FindChild("Level_MaxShadow").renderer.enabled = false;
        // The reward tiles are rebuilt by a coroutine, so they appear at least one frame after
        // this call.
        StartCoroutine(UpdateRewards());

        UpdatePickUpStatus();
    }
    //----------
    public void UpdatePickUpStatus()
    {
        CheckInitialize();

        // Six slots are fixed, so both PickUpStatusHolders and BD.PickUpData need at least six
        // entries.
        for (int i = 0; i < 6; i++)
        {
            ((TextMesh)PickUpStatusHolders[i].FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).text = BD.PickUpData[i].Name;
            ((TextMesh)PickUpStatusHolders[i].FindChild("ObjectiveTextShadow").GetComponent(typeof(TextMesh))).text = BD.PickUpData[i].Name;

            Texture2D tempTex = (Texture2D)Resources.Load("Menu/BoostIcons/" + BD.PickUpData[i].GetTexture(), typeof(Texture2D));
            // If the texture fails to load, the panel keeps its previous texture.
            if (tempTex)
                PickUpStatusHolders[i].renderer.material.SetTexture("_MainTex", tempTex);

            // A level badge appears only for a non-zero GetLevel(true), which is shown as is;
            // reward tiles instead add one to their level.
            if (BD.PickUpData[i].GetLevel(true) != 0)
            {
                PickUpStatusHolders[i].FindChild("LevelPlane").renderer.enabled = true;
                PickUpStatusHolders[i].FindChild("LevelText").renderer.enabled = true;

                ((TextMesh)PickUpStatusHolders[i].FindChild("LevelText").GetComponent(typeof(TextMesh))).text = BD.PickUpData[i].GetLevel(true).ToString();
            }
            else
            {
                PickUpStatusHolders[i].FindChild("LevelPlane").renderer.enabled = false;
                PickUpStatusHolders[i].FindChild("LevelText").renderer.enabled = false;
            }
        }
    }
    //----------
    public void Updatebtns()
    {
        // Polled each frame; if both buttons report Active, button 1 is handled last and wins.
        // ChangeMenus runs again on every frame that a button stays active.
        if (Btns[0].Active)
        {
            SwapBtnMat(false);

            CurrentSubmenu = 0;
            ChangeMenus();
        }
        if (Btns[1].Active)
        {
            SwapBtnMat(true);

            CurrentSubmenu = 1;
            ChangeMenus();
        }
    }
    //----------
    public void SwapBtnMat(bool secondSelected)
    {
        // True puts back each button's starting material, and false swaps them; Ini and tab 0 use
        // false.
        if (secondSelected)
        {
            Btns[0].transform.renderer.material = Mat1;
            Btns[1].transform.renderer.material = Mat2;
        }
        else
        {
            Btns[0].transform.renderer.material = Mat2;
            Btns[1].transform.renderer.material = Mat1;
        }
    }
    //-------
    public void UpdateObjectives()
    {
        // The next level's challenge has one display per task, so ObjectiveDisplay must have at
        // least as many entries as there are tasks.
        for (int i = 0; i < LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks.Length; i++)
        {
            MainTask TempTask = LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[i];
            ObjectiveDisplay[i].DisplayObjective(TempTask.GetMessage(), TempTask.counter, TempTask.limmit, i);
        }
    }
    //-------
    public IEnumerator UpdateRewards()
    {
        // All work is deferred by one frame after StartCoroutine.
        yield return null;

        // Destroys the previous tiles so repeated calls don't stack copies.
        for (int i = 0; i < RewardObjects.Count; i++)
            Destroy(RewardObjects[i].gameObject);

        RewardObjects.Clear();
        List<RevardTicket> TempRewardCount = new List<RevardTicket>();

        for (int i = 0; i < LC.GetLevelData(LC.PlayerLevel + 1).LevelReward.Length; i++)
        {
            LevelRewardObject TempReward = LC.GetLevelData(LC.PlayerLevel + 1).LevelReward[i];

            // One BoostLevel reward becomes one ticket per boost that GetNextLevelBoost returns,
            // each with Level 0 and so no badge.
            if (TempReward.Type == LevelRewardObject.ObjectType.BoostLevel)//boosts have special treatment
            {
                List<BoostData> TempBoostReward = BD.GetNextLevelBoost();
                for (int x = 0; x < TempBoostReward.Count; x++)
                {
                    RevardTicket BoostTicket = new RevardTicket();
                    BoostTicket.TextureS = TempBoostReward[x].BoostTexture;
                    BoostTicket.Description = TempBoostReward[x].RewardDiscrition;
                    BoostTicket.Level = 0;
                    TempRewardCount.Add(BoostTicket);
                }
            }
            else if (TempReward.Type == LevelRewardObject.ObjectType.PickUp)
            {
                RevardTicket TempTicket = new RevardTicket();

                LevelRewardPickUp TempPickReward = (LevelRewardPickUp)TempReward;
                PickUpData TempPickUp = BD.GetPickUpData(TempPickReward.PickupType);

                TempTicket.TextureS = TempPickUp.GetTexture();
                // Index CurrentLevel + 1 selects the description of the pick-up's next level.
                TempTicket.Description = TempPickUp.LevelDiscr[TempPickUp.CurrentLevel + 1];
                TempTicket.Level = TempPickUp.GetLevel();
                TempRewardCount.Add(TempTicket);
            }
            else if (TempReward.Type == LevelRewardObject.ObjectType.Multiplier)
            {
                RevardTicket TempTicket = new RevardTicket();
                PickUpData TempMult = BD.GetMultiplierData();
                TempTicket.TextureS = TempMult.GetTexture();
                // Clamped to the last entry. For example, with 5 descriptions and CurrentLevel 4,
                // index 5 becomes 4.
                TempTicket.Description = TempMult.LevelDiscr[Mathf.Clamp(TempMult.CurrentLevel + 1, 0, TempMult.LevelDiscr.Length - 1)];
                TempTicket.Level = TempMult.GetLevel();
                TempRewardCount.Add(TempTicket);
            }
            else if (TempReward.Type == LevelRewardObject.ObjectType.CollectedSoulValue)
            {
                RevardTicket TempTicket = new RevardTicket();
                PickUpData TempMult = BD.GetCoinLevelData();
                TempTicket.TextureS = TempMult.GetTexture();
                TempTicket.Description = TempMult.LevelDiscr[TempMult.CurrentLevel + 1];
                TempTicket.Level = TempMult.GetLevel();
                TempRewardCount.Add(TempTicket);
            }
            else if (TempReward.Type == LevelRewardObject.ObjectType.Gems)
            {
                LevelRewardGems TempGems = (LevelRewardGems)TempReward;
                RevardTicket TempTicket = new RevardTicket();
                PickUpData TempMult = BD.GetGemRewardData();
                TempTicket.TextureS = TempMult.GetTexture();
                // For example, a Value of 50 gives "Gems Reward 50x".
                TempTicket.Description = "Gems Reward " + TempGems.Value + "x";
                TempTicket.Level = TempMult.GetLevel();
                TempRewardCount.Add(TempTicket);
            }
        }

        // CounterEnd is the right viewport edge as an x in this object's local space. The width 2
        // × CounterEnd is split into Count + 1 equal gaps, which assumes local x = 0 is at screen
        // centre.
        float CounterEnd = transform.InverseTransformPoint(MenuCam.ViewportToWorldPoint(new Vector3(1, 0, 0))).x;
        float AddVal = (CounterEnd * 2) / (TempRewardCount.Count + 1);

        for (int i = 0; i < TempRewardCount.Count; i++)
        {

            Transform TempRewardR = ((GameObject)Instantiate(RewardObj)).transform;
            RewardObjects.Add(TempRewardR);
            // Parented under tab 0, so the tiles hide together with that submenu.
            TempRewardR.parent = submenus[0].transform;
            // For example, with CounterEnd 3 and two tickets, AddVal is 2 and the tiles go to x =
            // -1 and 1. The lines below then push them outward by 0.1 to -1.1 and 1.1, while a
            // tile within 0.1 of centre stays where it is.
            TempRewardR.localPosition = new Vector3(AddVal * (i + 1) - CounterEnd, -0.762f, 0);
            if (TempRewardR.localPosition.x > 0.1f)
                TempRewardR.localPosition = new Vector3(TempRewardR.localPosition.x + 0.1f, TempRewardR.localPosition.y, 0);
            else if (TempRewardR.localPosition.x < -0.1f)
                TempRewardR.localPosition = new Vector3(TempRewardR.localPosition.x - 0.1f, TempRewardR.localPosition.y, 0);


            Texture2D tempTex = (Texture2D)Resources.Load("Menu/BoostIcons/" + TempRewardCount[i].TextureS, typeof(Texture2D));
            if (tempTex)
                TempRewardR.renderer.material.SetTexture("_MainTex", tempTex);

            ((TextMesh)TempRewardR.FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).text = TempRewardCount[i].Description;
            ((TextMesh)TempRewardR.FindChild("ObjectiveTextShadow").GetComponent(typeof(TextMesh))).text = TempRewardCount[i].Description;

            // The badge shows Level + 1, the level this reward brings.
            if (TempRewardCount[i].Level != 0)
            {
                TempRewardR.FindChild("LevelPlane").renderer.enabled = true;
                TempRewardR.FindChild("LevelText").renderer.enabled = true;
                ((TextMesh)TempRewardR.FindChild("LevelText").GetComponent(typeof(TextMesh))).text = (TempRewardCount[i].Level + 1).ToString();
            }
            else
            {
                TempRewardR.FindChild("LevelPlane").renderer.enabled = false;
                TempRewardR.FindChild("LevelText").renderer.enabled = false;
            }

        }

        // Objectives are filled only after the tiles exist, in the same deferred frame.
        UpdateObjectives();
    }
    //----------
    public void UpdateName()
    {
        ((TextMesh)characterNameInCharacterView.GetComponent(typeof(TextMesh))).text = " " + CR.CharacterData[CR.ActiveChar].Name;
        // Pins the character name to the left viewport edge and the SounBtns child to the right
        // edge, changing only the world x.
        float temp = MenuCam.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
        characterNameInCharacterView.position = new Vector3(temp, characterNameInCharacterView.position.y, characterNameInCharacterView.position.z);
         temp = MenuCam.ViewportToWorldPoint(new Vector3(1, 0, 0)).x;
        transform.FindChild("SounBtns").position = new Vector3(temp, transform.FindChild("SounBtns").position.y, transform.FindChild("SounBtns").position.z);

    }
    //----------
    public void UpdateStars()
    {
        // StarsM[1] is the lit mesh and StarsM[0] the unlit one; thresholds are 5, 7 and 9 dots.
        // Each star is checked in both directions, so a lower dot count turns it off again.
        if (CurrentDots >= 5 && !StarStatus[0])
        {
            StarStatus[0] = true;
            Stars[0].mesh = StarsM[1];
        }
        if (CurrentDots < 5 && StarStatus[0])
        {
            StarStatus[0] = false;
            Stars[0].mesh = StarsM[0];
        }
        //---
        if (CurrentDots >= 7 && !StarStatus[1])
        {
            StarStatus[1] = true;
            Stars[1].mesh = StarsM[1];
        }
        if (CurrentDots < 7 && StarStatus[1])
        {
            StarStatus[1] = false;
            Stars[1].mesh = StarsM[0];
        }
        //---
        if (CurrentDots >= 9 && !StarStatus[2])
        {
            StarStatus[2] = true;
            Stars[2].mesh = StarsM[1];
        }
        if (CurrentDots < 9 && StarStatus[2])
        {
            StarStatus[2] = false;
            Stars[2].mesh = StarsM[0];
        }
    }
    //----
    public void UpdateDots()
    {
        // CurrentDots jumps straight to the target with no stepping. Dots with an index below it
        // are lit; for example, TrgDots 7 lights Dots[0] to Dots[6], and 14 lights every dot when
        // there are 14 or fewer.
        CurrentDots = TrgDots;
        for (int i = 0; i < Dots.Length; i++)
        {
            if (i < CurrentDots)
                Dots[i].mesh = DotM[1];
            else
                Dots[i].mesh = DotM[0];
        }
    }
}
