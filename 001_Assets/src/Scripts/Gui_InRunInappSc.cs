/*
 * Builds and runs a small purchase menu. Each Call_ method gathers one to three MenuOption entries
 * and passes them to CallGui. An entry is either a store pack looked up by value in the in-app
 * controller or a boost-removal action. CallGui picks the menu variant whose index is the option
 * count minus one, lays it out against the camera, fills in its texts and materials, and shows it.
 * While menuActive is set, Update polls that variant's buttons and starts ProcessBtn for a pressed
 * option. ProcessBtn buys a pack or removes boosts, then hides every variant through
 * DeactivateGui.
 */
#pragma warning disable 1591

[System.Serializable]
public class Gui_InRunInappSc : UnityEngine.MonoBehaviour
{
    public UnityEngine.Camera Cam;
    /// <summary>
    /// Filled in Start by a scene lookup; every Call_ method reads packs from it, so Start must run
    /// before any of them.
    /// </summary>
    private Core_InAppControlSc InAppC;
    private Menu_GuiRessurectSc guiResurect;
    /// <summary>
    /// Menu variants indexed by option count minus one: variant 0 serves one option and variant 2
    /// serves three, and each needs at least as many MenuBtn and MenuText entries as the options it
    /// shows.
    /// </summary>
    public InAppMenu[] InAppMenus;
    private Menu_MainSc MC;
    private Core_CharacterControllerSc CC;
    private Core_BoostDataSc BD;
    /// <summary>
    /// Button materials chosen by ChangeBtnMat: entry 0 for purchases, 1 for removing one boost, 2
    /// for removing all boosts.
    /// </summary>
    public UnityEngine.Material[] btnMats;
    /// <summary>
    /// While true, Update polls the shown variant's buttons; ProcessBtn clears it as soon as an
    /// option is chosen, so a second press is not handled.
    /// </summary>
    public bool menuActive;
    /// <summary>
    /// Index into InAppMenus of the variant CallGui showed last.
    /// </summary>
    private int activeGui;
    /// <summary>
    /// Options in the same order as the shown variant's buttons, so a button index is also an index
    /// here.
    /// </summary>
    private MenuOption[] curMenuOptions;
    /// <summary>
    /// Set by CallGui and cleared only by DeactivateGui, so it stays true through the whole wait
    /// for a purchase.
    /// </summary>
    public bool MenuLock;
    /// <summary>
    /// Reference transform whose x scale and y position ScaleMenu multiplies by the camera's
    /// orthographic size.
    /// </summary>
    public UnityEngine.Transform SourceScale;
    public Gui_InRunInappSc()
    {
    }
    public virtual void Start()
    {
        // Looked up only when not already set; GameObject.Find returns null for a missing object,
        // and calling GetComponent on that null then throws.
        if(InAppC == null)
        {
            InAppC = (Core_InAppControlSc)UnityEngine.GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
        }
        if(guiResurect == null)
        {
            guiResurect = (Menu_GuiRessurectSc)UnityEngine.GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
        }
    }
    /// <summary>
    /// Coroutine started by Update with the pressed button's index, which is also the index into
    /// curMenuOptions.
    /// </summary>
    public virtual System.Collections.IEnumerator ProcessBtn(int index)
    {
        if(curMenuOptions[index].Type == MenuOptionType.inApp)
        {
            // typeInstruction holds the LoadedInAppList index that was chosen when the option was
            // built.
            InAppC.BuyInApp(curMenuOptions[index].typeInstruction);
            // Cleared before the wait so that Update stops polling buttons while the purchase is
            // pending.
            menuActive = false;
            // Yields one frame at a time until the controller drops InAppLock; until then the menu
            // stays visible and MenuLock stays set.
            while(InAppC.InAppLock)
            {
                yield return null;
            }
        }
        if(curMenuOptions[index].Type == MenuOptionType.func)
        {
            // Codes 1 and 2 match the ones set in Call_StartInApp; any other func code does
            // nothing here except close the menu.
            if(curMenuOptions[index].typeInstruction == 1)
            {
                MC.RemoveRedundantBoost();
                menuActive = false;
            }
            if(curMenuOptions[index].typeInstruction == 2)
            {
                MC.RemoveAllBoost();
                menuActive = false;
            }
        }
        // Reached for every option type, so the menu is hidden whenever the coroutine ends.
        DeactivateGui();
    }
    /// <summary>
    /// Builds the headline of a purchase option from the pack's Description. It swaps the first two
    /// space-separated words inside a colour tag and adds a suffix chosen by type. The description
    /// needs at least two words, or words[1] throws. Example: Description "Souls 500" with type 0
    /// gives "Buy " + tag + "500 Souls&lt;/color&gt; to run". A type outside 0 to 3 leaves tag and
    /// suffix null, and both concatenate as empty strings.
    /// </summary>
    public virtual string ComposeInAppOptionMain(InAppEntry trgInapp, int insf, int type)
    {
        string result = null;
        string[] words = trgInapp.Description.Split(new char[]{' '});
        string colorTag = null;
        // Types 0 and 1 share one colour and types 2 and 3 share another. Going by the callers, 0
        // is the run menu, 1 is souls, 2 is resurrection and 3 is gems.
        if(type == 0)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if(type == 1)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if(type == 2)
        {
            colorTag = "<color=#ff81a2>";
        }
        else if(type == 3)
        {
            colorTag = "<color=#ff81a2>";
        }
        string suffix = null;
        if(type == 0)
        {
            suffix = " to run";
        }
        else if(type == 1)
        {
            suffix = string.Empty;
        }
        else if(type == 2)
        {
            suffix = " to resurrect!";
        }
        else if(type == 3)
        {
            suffix = string.Empty;
        }
        result = "Buy " + colorTag + words[1] + " " + words[0]+"</color>"+suffix;
        return result;
    }
    /// <summary>
    /// Builds the bracketed second line: the needed amount insf with a unit chosen by type, plus
    /// the pack's BonusString when it is not empty. Example: insf 120, type 1 and BonusString "20%"
    /// give "(Use 120 souls - get 20% free)" inside the colour tag. With an empty BonusString the
    /// same call gives "(Use 120 souls)".
    /// </summary>
    public virtual string ComposeInAppOptionSub(InAppEntry trgInapp, int insf, int type)
    {
        string result = null;
        string colorTag = null;
        if(type == 0)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if(type == 1)
        {
            colorTag = "<color=#76c0ef>";
        }
        else if(type == 2)
        {
            colorTag = "<color=#ff81a2>";
        }
        else if(type == 3)
        {
            colorTag = "<color=#ff81a2>";
        }
        string unitText = null;
        if(type == 0)
        {
            unitText = " on boost";
        }
        else if(type == 1)
        {
            unitText = " souls";
        }
        else if(type == 2)
        {
            unitText = " for resurrection";
        }
        else if(type == 3)
        {
            unitText = " Gems";
        }
        if(trgInapp.BonusString.Length > 0)
        {
            result = colorTag+"(Use " + insf + unitText + " - get " + trgInapp.BonusString + " free"+")"+"</color>";
        }
        else
        {
            result = colorTag+"(Use " + insf + unitText+")"+"</color>";
        }
        return result;
    }
    /// <summary>
    /// Offers ways to cover a souls shortfall of insfSouls: the closest souls pack, removing one
    /// boost, or removing all boosts. The remove-all option is always added, so the list holds one
    /// to three options and CallGui shows the matching variant.
    /// </summary>
    public virtual void Call_StartInApp(int insfSouls)
    {
        // Unlike InAppC, these three references are found lazily on first use here rather than in
        // Start.
        if(BD == null)
        {
            BD = (Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        }
        if(CC == null)
        {
            CC = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        }
        if(MC == null)
        {
            MC = (Menu_MainSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
        }
        System.Collections.Generic.List<MenuOption> options = new System.Collections.Generic.List<MenuOption>();
        MenuOption inAppOption = null;
        MenuOption removeOption = null;
        MenuOption removeAllOption = null;
        // -100 is the value the code treats as no match, both as this default and as the failure
        // return of GetClosestToValue.
        int inAppIndex = -100;
        // The store is queried only when the controller reports it both ready and connected;
        // otherwise no purchase option is offered.
        if(InAppC.InAppReady && InAppC.connectionEstablished)
        {
            inAppIndex = InAppC.GetClosestToValue(insfSouls, InAppType.Souls);
        }
        if(inAppIndex == -100)
        {
        }
        else
        {
            inAppOption = new MenuOption();
            inAppOption.Type = MenuOptionType.inApp;
            inAppOption.typeInstruction = inAppIndex;
            inAppOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[inAppIndex], insfSouls, 0);
            inAppOption.btnDescr = InAppC.LoadedInAppList[inAppIndex].DisplayPrice;
            inAppOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[inAppIndex], insfSouls, 0);
            options.Add(inAppOption);
        }
        // A -100 result skips the single-boost option and only logs.
        int boostIndex = MC.GetRedundantBoost();
        if(boostIndex == -100)
        {
        UnityEngine.Debug.Log("InAppMenu: MC.CheckRedundantBoost() error return");
        }
        else
        {
            removeOption = new MenuOption();
            removeOption.Type = MenuOptionType.func;
            removeOption.typeInstruction = 1;
            // boostIndex indexes the character's ActiveBoostPowers, and the value found there
            // indexes BD.BoostData for the displayed name.
            removeOption.mainDescr = "Remove " + "<color=#ff81a2>"+BD.BoostData[CC.ActiveBoostPowers[boostIndex]].Name+"</color>" + " To Run";
            removeOption.btnDescr = "Clear";
            options.Add(removeOption);
        }
        removeAllOption = new MenuOption();
        // Added unconditionally, so this method never opens an empty menu.
        removeAllOption.Type = MenuOptionType.func;
        removeAllOption.typeInstruction = 2;
        removeAllOption.mainDescr = "Remove All";
        removeAllOption.btnDescr = "Clear";
        options.Add(removeAllOption);
        // The array keeps insertion order: purchase, single removal, remove all.
        MenuOption[] optionArray = options.ToArray();
        CallGui(optionArray);
    }
    /// <summary>
    /// Offers one or two packs of the given currency to cover insfCurrency. The first is the
    /// closest pack, and the second comes from GetMoreThenValue keyed by the first pack's Value.
    /// Souls packs use text type 1 and gems packs use type 3.
    /// </summary>
    public virtual void Call_BuyCharacterSouls(int insfCurrency, CurrencyType Type)
    {
        if(BD == null)
        {
            BD = (Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        }
        if(CC == null)
        {
            CC = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        }
        if(MC == null)
        {
            MC = (Menu_MainSc)UnityEngine.GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
        }
        int closestIndex = 0;
        if(Type == CurrencyType.Souls)
        {
            closestIndex = InAppC.GetClosestToValue(insfCurrency, InAppType.Souls);
        }
        else if(Type == CurrencyType.Gems)
        {
            closestIndex = InAppC.GetClosestToValue(insfCurrency, InAppType.Gems);
        }
        int moreIndex = 0;
        MenuOption firstOption = null;
        MenuOption secondOption = null;
        // With no closest pack neither option is built, optionArray stays null and no menu is
        // shown.
        if(closestIndex == -100)
        {
        UnityEngine.Debug.LogError("InAppMenu: GetClosestToValue() error return");
        }
        else
        {
            firstOption = new MenuOption();
            firstOption.Type = MenuOptionType.inApp;
            firstOption.typeInstruction = closestIndex;
            if(Type == CurrencyType.Souls)
            {
                firstOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[closestIndex], insfCurrency, 1);
                firstOption.btnDescr = InAppC.LoadedInAppList[closestIndex].DisplayPrice;
                firstOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[closestIndex], insfCurrency, 1);
            }
            if(Type == CurrencyType.Gems)
            {
                firstOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[closestIndex], insfCurrency, 3);
                firstOption.btnDescr = InAppC.LoadedInAppList[closestIndex].DisplayPrice;
                firstOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[closestIndex], insfCurrency, 3);
            }

            if(Type == CurrencyType.Souls)
            {
                moreIndex = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestIndex].Value, InAppType.Souls);
            }
            else if(Type == CurrencyType.Gems)
            {
                moreIndex = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestIndex].Value, InAppType.Gems);
            }
            // A second option is added only when GetMoreThenValue finds a pack; otherwise a
            // single-option menu is shown.
            if(moreIndex != -100)
            {
                secondOption = new MenuOption();
                secondOption.Type = MenuOptionType.inApp;
                secondOption.typeInstruction = moreIndex;
                if(Type == CurrencyType.Souls)
                {
                    secondOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[moreIndex], insfCurrency, 1);
                    secondOption.btnDescr = InAppC.LoadedInAppList[moreIndex].DisplayPrice;
                    secondOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[moreIndex], insfCurrency, 1);
                }
                if(Type == CurrencyType.Gems)
                {
                    secondOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[moreIndex], insfCurrency, 3);
                    secondOption.btnDescr = InAppC.LoadedInAppList[moreIndex].DisplayPrice;
                    secondOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[moreIndex], insfCurrency, 3);
                }
            }
        }
        MenuOption[] optionArray = null;
        if(firstOption != null && secondOption != null)
        {
            optionArray = new MenuOption[2];
            optionArray[0] = firstOption;
            optionArray[1] = secondOption;
        }
        else if(firstOption != null)
        {
            optionArray = new MenuOption[1];
            optionArray[0] = firstOption;
        }
        if(optionArray != null)
        {
            CallGui(optionArray);
        }
    }
    /// <summary>
    /// Same one-or-two-pack flow as the gems case of Call_BuyCharacterSouls, but with resurrection
    /// texts (type 2), and CallGui is called inside each branch.
    /// </summary>
    public virtual void Call_RessInApp(int trgGems, int consume)
    {
        int closestIndex = InAppC.GetClosestToValue(trgGems, InAppType.Gems);
        int moreIndex = 0;
        MenuOption firstOption = null;
        MenuOption secondOption = null;
        MenuOption[] optionArray = null;
        if(closestIndex == -100)
        {
        UnityEngine.Debug.LogError("InAppMenu: GetClosestToValue() error return");
        }
        else
        {
            firstOption = new MenuOption();
            firstOption.Type = MenuOptionType.inApp;
            firstOption.typeInstruction = closestIndex;
            firstOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[closestIndex], trgGems, 2);
            firstOption.btnDescr = InAppC.LoadedInAppList[closestIndex].DisplayPrice;
            firstOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[closestIndex], trgGems, 2);
            moreIndex = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestIndex].Value, InAppType.Gems);
            if(moreIndex != -100)
            {
                secondOption = new MenuOption();
                secondOption.Type = MenuOptionType.inApp;
                secondOption.typeInstruction = moreIndex;
                secondOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[moreIndex], trgGems, 2);
                secondOption.btnDescr = InAppC.LoadedInAppList[moreIndex].DisplayPrice;
                secondOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[moreIndex], trgGems, 2);
            }
        }
        if(firstOption != null && secondOption != null)
        {
            optionArray = new MenuOption[2];
            optionArray[0] = firstOption;
            optionArray[1] = secondOption;
            CallGui(optionArray);
        }
        else if(firstOption != null)
        {
            optionArray = new MenuOption[1];
            optionArray[0] = firstOption;
            CallGui(optionArray);
        }
    }
    /// <summary>
    /// Same flow as Call_RessInApp but with gems texts (type 3); nothing is shown if no gems pack
    /// is found.
    /// </summary>
    public virtual void Call_BuyGems(int trgGems, int consume)
    {
        int closestIndex = InAppC.GetClosestToValue(trgGems, InAppType.Gems);
        int moreIndex = 0;
        MenuOption firstOption = null;
        MenuOption secondOption = null;
        MenuOption[] optionArray = null;
        if(closestIndex == -100)
        {
        UnityEngine.Debug.LogError("InAppMenu: GetClosestToValue() error return");
        }
        else
        {
            firstOption = new MenuOption();
            firstOption.Type = MenuOptionType.inApp;
            firstOption.typeInstruction = closestIndex;
            firstOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[closestIndex], trgGems, 3);
            firstOption.btnDescr = InAppC.LoadedInAppList[closestIndex].DisplayPrice;
            firstOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[closestIndex], trgGems, 3);
            moreIndex = InAppC.GetMoreThenValue(InAppC.LoadedInAppList[closestIndex].Value, InAppType.Gems);
            if(moreIndex != -100)
            {
                secondOption = new MenuOption();
                secondOption.Type = MenuOptionType.inApp;
                secondOption.typeInstruction = moreIndex;
                secondOption.mainDescr = this.ComposeInAppOptionMain(InAppC.LoadedInAppList[moreIndex], trgGems, 3);
                secondOption.btnDescr = InAppC.LoadedInAppList[moreIndex].DisplayPrice;
                secondOption.subDescr = this.ComposeInAppOptionSub(InAppC.LoadedInAppList[moreIndex], trgGems, 3);
            }
        }
        if(firstOption != null && secondOption != null)
        {
            optionArray = new MenuOption[2];
            optionArray[0] = firstOption;
            optionArray[1] = secondOption;
            CallGui(optionArray);
        }
        else if(firstOption != null)
        {
            optionArray = new MenuOption[1];
            optionArray[0] = firstOption;
            CallGui(optionArray);
        }
    }
    /// <summary>
    /// Codes outside 0 to 2 leave the button's material unchanged.
    /// </summary>
    public virtual void ChangeBtnMat(Menu_BtnSc trgBtn, int trgMat)
    {
        if(trgMat == 0)
        {
            trgBtn.transform.renderer.material = btnMats[0];
        }
        if(trgMat == 1)
        {
            trgBtn.transform.renderer.material = btnMats[1];
        }
        if(trgMat == 2)
        {
            trgBtn.transform.renderer.material = btnMats[2];
        }
    }
    /// <summary>
    /// Shows a menu for the given options, and the array length picks the variant: one option uses
    /// InAppMenus[0] and three use InAppMenus[2]. An empty array would give index -1.
    /// </summary>
    public virtual void CallGui(MenuOption[] options)
    {
        int menuIndex = options.Length;
        curMenuOptions = options;
        for(int i = 0; i < curMenuOptions.Length; i++)
        {
            // Main texts go through the resurrect window's ResolveTextSize with 30 before display;
            // sub texts are resized only when not null.
            curMenuOptions[i].mainDescr = guiResurect.ResolveTextSize(curMenuOptions[i].mainDescr, 30);
            if(curMenuOptions[i].subDescr != null)
            {
                curMenuOptions[i].subDescr = guiResurect.ResolveTextSize(curMenuOptions[i].subDescr, 30);
            }
        }
        MenuLock = true;
        menuIndex -= 1;
        menuActive = true;
        activeGui = menuIndex;
        // Layout comes first, then texts and materials, then activation, so the variant is already
        // placed and filled when it becomes active.
        ScaleMenu(InAppMenus[menuIndex].Root.transform, menuIndex);
        LoadOptionsString(menuIndex);
        InAppMenus[menuIndex].Root.SetActive(true);
        Sound.PlayInAppMini();
    }
    /// <summary>
    /// Hides every variant, not just the active one, and releases both flags.
    /// </summary>
    public virtual void DeactivateGui()
    {
        menuActive = false;
        MenuLock = false;
        for(int i = 0; i < InAppMenus.Length; i++)
        {
            InAppMenus[i].Root.SetActive(false);
        }
    }
    public virtual void Update()
    {
        if(menuActive)
        {
            // Each button's Active flag is cleared after it is read, so one press starts
            // ProcessBtn only once.
            for(int i = 0; i < InAppMenus[activeGui].MenuBtn.Length; i++)
            {
                if(InAppMenus[activeGui].MenuBtn[i].Active)
                {
                    UnityEngine.Debug.Log("Btn " + i + " pressed");
                    InAppMenus[activeGui].MenuBtn[i].Active = false;
                    StartCoroutine_Auto(ProcessBtn(i));
                }
            }
            // Cancel closes the menu without running any option.
            if(InAppMenus[activeGui].CancelBtn.Active)
            {
                UnityEngine.Debug.Log("Cancel pressed");
                InAppMenus[activeGui].CancelBtn.Active = false;
                DeactivateGui();
            }
        }
    }
    /// <summary>
    /// Fills the buttons and texts of the variant at index from curMenuOptions. It loops over
    /// MenuText, so curMenuOptions and MenuBtn must have at least as many entries.
    /// </summary>
    public virtual void LoadOptionsString(int index)
    {
        for(int i = 0; i < InAppMenus[index].MenuText.Length; i++)
        {
            // mainText is the MenuText entry itself, so moving it also moves its child SubrText.
            UnityEngine.TextMesh mainText = InAppMenus[index].MenuText[i];
            ((UnityEngine.TextMesh)InAppMenus[index].MenuBtn[i].transform.FindChild("btnText").GetComponent(typeof(UnityEngine.TextMesh))).text = curMenuOptions[i].btnDescr;
            UnityEngine.TextMesh subText = (UnityEngine.TextMesh)InAppMenus[index].MenuText[i].transform.FindChild("SubrText").GetComponent(typeof(UnityEngine.TextMesh));

            mainText.text = curMenuOptions[i].mainDescr;
            subText.text = curMenuOptions[i].subDescr;
            // With a sub line, the main text is anchored at its lower edge so that the sub line,
            // anchored at its upper edge, sits below it. Without a sub line the main text is
            // centred vertically.
            if(subText.text.Length > 0)
            {
                mainText.anchor = UnityEngine.TextAnchor.LowerLeft;
            }
            else
            {
                mainText.anchor = UnityEngine.TextAnchor.MiddleLeft;
            }
            subText.anchor = UnityEngine.TextAnchor.UpperLeft;
            UnityEngine.Vector3 mainPos = mainText.transform.localPosition;
            mainPos.z = 0.001f;
            mainText.transform.localPosition = mainPos;
            // The 0.01 nudge is relative to the current x. When called from CallGui, ScaleMenu has
            // just reset that x, so the nudge does not build up across openings.
            float shiftedX = mainText.transform.localPosition.x - 0.01f;
            UnityEngine.Vector3 shiftedPos = mainText.transform.localPosition;
            shiftedPos.x = shiftedX;
            mainText.transform.localPosition = shiftedPos;
            UnityEngine.Vector3 subPos = subText.transform.localPosition;
            // The sub line is a child of the main text, so local y 0 puts it at the main text's
            // own height, where the two anchors split them.
            subPos.y = 0;
            subText.transform.localPosition = subPos;
            if(curMenuOptions[i].Type == MenuOptionType.inApp)
            {
                this.ChangeBtnMat(InAppMenus[index].MenuBtn[i], 0);
            }
            if(curMenuOptions[i].Type == MenuOptionType.func)
            {
                if(curMenuOptions[i].typeInstruction == 1)
                {
                    this.ChangeBtnMat(InAppMenus[index].MenuBtn[i], 1);
                }
                if(curMenuOptions[i].typeInstruction == 2)
                {
                    this.ChangeBtnMat(InAppMenus[index].MenuBtn[i], 2);
                }
            }
        }
    }
    /// <summary>
    /// Sizes and places the variant at index relative to the camera, so the layout follows the
    /// orthographic size and the screen edges. Example: SourceScale x scale 0.2 and orthographic
    /// size 5 give a uniform scale of 1. With the left viewport edge at world x -3,
    /// ScalebleElements[0] goes to -3 + 0.055 × 5 = -2.725.
    /// </summary>
    public virtual void ScaleMenu(UnityEngine.Transform trgRoot, int index)
    {
        float scale = SourceScale.localScale.x * Cam.orthographicSize;
        trgRoot.localScale = new UnityEngine.Vector3(scale, scale, scale);
        float posY = SourceScale.localPosition.y * Cam.orthographicSize;
        UnityEngine.Vector3 rootPos = trgRoot.localPosition;
        rootPos.y = posY;
        trgRoot.localPosition = rootPos;
        // Viewport x 0 and 1 are the left and right screen edges, and each offset is multiplied by
        // the orthographic size so margins scale with the view height.
        float leftX = Cam.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 0f, 0f)).x + 0.055f * Cam.orthographicSize;
        UnityEngine.Vector3 leftPos = InAppMenus[index].ScalebleElements[0].position;
        leftPos.x = leftX;
        InAppMenus[index].ScalebleElements[0].position = leftPos;
        float rightX = Cam.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0f)).x - 0.055f * Cam.orthographicSize;
        UnityEngine.Vector3 rightPos = InAppMenus[index].ScalebleElements[1].position;
        rightPos.x = rightX;
        InAppMenus[index].ScalebleElements[1].position = rightPos;
        float cancelX = Cam.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0f)).x - 0.084f * Cam.orthographicSize;
        UnityEngine.Vector3 cancelPos = InAppMenus[index].CancelBtn.transform.position;
        cancelPos.x = cancelX;
        InAppMenus[index].CancelBtn.transform.position = cancelPos;
        // Text columns go near the left edge and buttons near the right edge; only x is changed,
        // so each row keeps the height set in the variant.
        for(int i = 0; i < InAppMenus[index].MenuText.Length; i++)
        {
            float textX = Cam.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 0f, 0f)).x + 0.08f * Cam.orthographicSize;
            UnityEngine.Vector3 textPos = InAppMenus[index].MenuText[i].transform.position;
            textPos.x = textX;
            InAppMenus[index].MenuText[i].transform.position = textPos;
            float btnX = Cam.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0f)).x - 0.23f * Cam.orthographicSize;
            UnityEngine.Vector3 btnPos = InAppMenus[index].MenuBtn[i].transform.position;
            btnPos.x = btnX;
            InAppMenus[index].MenuBtn[i].transform.position = btnPos;
        }
    }
    public virtual void Main()
    {
    }
}
