// The scene table's inner parts: what a scene file holds inside its screens (text objects, input fields, the parental gate's grid, the parents' menu's prefabs).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Runs after the serialized fields are given and before the roots wake.</summary>
    static void Parts(string scene, List<GameObject> roots)
    {
        foreach (var root in roots) UnityParts(root);
        // Windows wait hidden until the code shows them.
        foreach (var window in building.Where(c => c.GetType().Name.StartsWith("UIWindows") || c.GetType().Name.StartsWith("UICalbenixWindows")).ToArray())
            foreach (var f in window.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(window) is CanvasGroup group) Hidden(group);
        // A Calbenix process window rests on its first view, its sent view and its companion's camera and lights off; its views
        // and the parent's e-mail lie in its canvas group.
        foreach (var window in building.Where(c => c.GetType().Name.StartsWith("UICalbenixWindowsProcess")).ToArray())
        {
            foreach (var part in new[] { "view2", "cameraCompanionWindows", "lightsCompanionWindows" }) (Get(window, part) as GameObject)?.SetActive(false);
            foreach (var part in new[] { "view1", "view2", "textEmailUser" }) ObjectOf(window, part)?.transform.SetParent(((CanvasGroup)Get(window, "canvasGroup")).transform, false);
        }
        // The play-time tracker reports every minute.
        if (Held("TimeTracker") is Component tracker) Set(tracker, "reportInterval", 60f);
        // Each language selector has a row of flags for the main language and one for the second, one flag per app language;
        // its companion stands where its overlay canvas shows it, in the screen's middle (out of the 3D cameras' sight). A flag
        // is its picture; the main row stands above the window's texts, the second below (places the repository does not name).
        foreach (var flags in building.Where(c => c.GetType().Name == "UIContainerFlagsLanguage").ToArray())
        {
            if (Get(flags, "companionLogin") is Component companion) companion.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            foreach (var row in new[] { "primaryOptions", "secondaryOptions" })
                if (Get(flags, row) is System.Collections.IList options && options.Count == 0)
                    foreach (var language in new[] { "ES", "EN", "PT" })
                    {
                        var flag = Add(Child(flags.gameObject, row + language), "UIFlagLanguageSelector");
                        if (flag == null) break;
                        flag.gameObject.AddComponent<Image>();
                        ((RectTransform)flag.transform).anchoredPosition = new Vector2((options.Count - 1) * 120, row == "primaryOptions" ? 150 : -150);
                        Set(flag, "optionLang", System.Enum.Parse(flag.GetType().GetField("optionLang").FieldType, language));
                        Set(flag, "container", flags);
                        Fill(flag);
                        options.Add(flag);
                    }
        }
        // The rating window's five faces.
        foreach (var rate in building.Where(c => c.GetType().Name == "UIFacesRate").ToArray())
            if (Get(rate, "faces") is Button[] faces && faces.Length == 0)
                Set(rate, "faces", Enumerable.Range(1, 5).Select(i => { var face = Child(rate.gameObject, "Face" + i).AddComponent<Button>(); face.image = face.gameObject.AddComponent<Image>(); return face; }).ToArray());
        // The sound sources a component indexes (an experience's sounds): one of its own, with no clip.
        foreach (var c in building.ToArray())
            foreach (var f in SerializedFields(c.GetType()).Where(f => f.FieldType == typeof(AudioSource[])))
                if (f.GetValue(c) is AudioSource[] sources && sources.Length == 0) f.SetValue(c, new[] { c.gameObject.AddComponent<AudioSource>() });
        // Each field checked by its window's check (given the field) as its edit ends.
        void CheckedAsEditEnds(params (InputField field, System.Action<GameObject> check)[] pairs)
        {
            foreach (var (field, check) in pairs) field.onEndEdit.AddListener(_ => check(field.gameObject));
        }
        if (scene == First && Held("UIViewsController") is UIViewsController views)
        {
            // Its canvases take touches through their raycasters, as a canvas made in the editor does.
            foreach (var canvas in roots.SelectMany(r => r.GetComponentsInChildren<Canvas>(true)).Where(c => c.GetComponent<GraphicRaycaster>() == null))
                canvas.gameObject.AddComponent<GraphicRaycaster>();
            // The re-login window's e-mail and password fields sit in its container, in that order.
            foreach (var field in new Component[] { views.inputEmailUserLogin, views.inputPasswordUserLogin })
                field.transform.SetParent(views.containerEmailPasswordLogin.transform, false);
            // The no-space and upgrade windows: prefabs whose container child carries the window.
            Fill(Add(Child(Prefab(views, "prefabWindowsNeedSpace"), "ContainerNeedSpace"), "UIWindowsNeedSpace"));
            Fill(Add(Child(Prefab(views, "prefabWindowsUpgradeSpace"), "ContainerUpgradeVersion"), "UIWindowsUpgradeVersion"));
            // The bundle problem window, its title and description in it, waits hidden too.
            views.windowsMessageAssetBundle.SetParent(views.contWindowsMessageAssetBundle.transform, false);
            foreach (var text in new[] { views.textTitleWMAB, views.textDescriptionWMAB }) text.transform.SetParent(views.windowsMessageAssetBundle, false);
            Hidden(views.contWindowsMessageAssetBundle);
            // The play-time window's time field lies in it.
            views.uIWindowsTimerToPlay.inputFieldTime.transform.SetParent(views.uIWindowsTimerToPlay.canvasGroup.transform, false);
            // The role and country windows' dropdowns tell their window of the pick.
            views.uIWindowsRoleSelector.dropdown.onValueChanged.AddListener(views.uIWindowsRoleSelector.DropdownChangeIndex);
            views.uIWindowsCountrySelector.dropdown.onValueChanged.AddListener(views.uIWindowsCountrySelector.DropdownChangeIndex);
            // The language window's button, in its canvas group with its flags, saves the languages picked.
            // The re-login and recovery windows' fields are checked as their edit ends.
            CheckedAsEditEnds((views.inputEmailUserLogin, views.ReviewEmailSelected),
                (views.inputPasswordUserLogin, views.ReviewPassword), (views.inputEmailRecovery, views.ReviewEmailRecoverSelected));
            var languages = views.uIWindowsLanguageSelector;
            languages.button.SetParent(languages.canvasGroup.transform, false);
            languages.containerFlagsLanguage.transform.SetParent(languages.canvasGroup.transform, false);
            languages.button.gameObject.AddComponent<Button>().onClick.AddListener(views.TouchSaveLanguage);
        }
        // The sign-up's child name and age fields keep the child's profile as they change.
        // The log-in's and sign-up's name, e-mail and password fields are checked as their edit ends.
        if (Held("OnboardingLoginSignUp") is OnboardingLoginSignUp login)
        {
            foreach (var field in new[] { login.inputFieldStudentName, login.inputFieldStudentAge }) field.onValueChanged.AddListener(_ => login.SaveDataChildren());
            CheckedAsEditEnds((login.inputFieldLoginEmail, login.ReviewEmailSelected),
                (login.inputFieldLoginPassword, login.ReviewPassword), (login.inputFielSignUpName, login.ReviewUserName),
                (login.inputFielSignUpEmail, login.ReviewEmailSelected), (login.inputFielSignUpEmailConfirmation, login.ReviewEmailSelected),
                (login.inputFielSignUpPassword, login.ReviewPassword));
        }
        if (scene == "Tutorial" && Held("UITutorial") is Component tutorial)
        {
            // Five pages, each from the page prefab, with a point per page below them.
            Set(tutorial, "numSliders", 5);
            Prefab(tutorial, "sliderPrefab", "UITutorialSlider");
            Prefab(tutorial, "sliderPointPrefab", "UITutorialPoint");
        }
        if (scene != "Main") return;
        var ui = Held("UIController");
        if (ui == null) return;
        foreach (var group in new[] { "canvasGroupUIMenu", "canvasGroupUITestAccessMenu" }) Hidden(Get(ui, group) as CanvasGroup);
        // The sight-words switch is a button of the camera screen.
        var sightWords = Add(Child(ui.gameObject, "ButtonSightWords"), "SightWordSwitcher");
        sightWords?.gameObject.AddComponent<Image>();
        // The camera screen's catalogue button opens the activity catalogue; the catalogue's activities and resources tabs are buttons too.
        var catalogue = ((UIController)ui).uIWindowsAccessActivities;
        Tappable((GameObject)Get(ui, "buttonAccessActivitiesView")).onClick.AddListener(() => catalogue.ShowWindowsAccessActivities());
        Tappable(catalogue.headerActivities).onClick.AddListener(catalogue.ShowContentActivities);
        Tappable(catalogue.headerResource).onClick.AddListener(catalogue.ShowContentResources);
        Tappable(catalogue.headerExperiences).onClick.AddListener(catalogue.ShowContentExperiences);
        // The catalogue's tabs and panes lie in its canvas group, in the screen's middle (its cards load their pictures once on screen).
        foreach (var part in new Component[] { catalogue.headerActivities.transform, catalogue.headerBooks.transform, catalogue.headerExperiences.transform, catalogue.headerResource.transform,
                                               catalogue.contentActivities, catalogue.contentBooks, catalogue.contentExperiences, catalogue.contentResources })
            part.transform.SetParent(catalogue.canvasGroup.transform, false);
        catalogue.canvasGroup.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
        // The trial's advice on the camera screen opens the trial's "more info" window (the repository names no button that does).
        Tappable(((UIController)ui).adviceModeTrial).onClick.AddListener(ui.GetComponentInChildren<UIWindowsTrialMoreInfo>(true).ShowWindowsTrialMoreInfo);
        // The AR mode switch's icon is a button.
        if (Get(Get(ui, "swichModeAR") as Component, "buttonIcon") is Image modeIcon && modeIcon.GetComponent<Button>() == null) modeIcon.gameObject.AddComponent<Button>();
        // The parental gate's grid, three rows of three: each option is an animated card holding one product, held by the
        // finger (its EventTrigger passes the press and the release); the gate shows in its canvas group, a canvas of its own
        // with its raycaster over the screen's others (places and order the repository does not name).
        var gate = (Component)Get(ui, "testAccessMenu");
        var gateGroup = ((UIController)ui).canvasGroupUITestAccessMenu.gameObject;
        gate.transform.SetParent(gateGroup.transform, false);
        gateGroup.AddComponent<Canvas>().sortingOrder = 1;
        gateGroup.AddComponent<GraphicRaycaster>();
        for (int i = 0; i < 9; i++)
        {
            var option = (UITestAccessOption)Add(Child(gate.gameObject, "Option" + i), "UITestAccessOption");
            option.gameObject.AddComponent<Animator>();
            option.gameObject.AddComponent<Image>();
            ((RectTransform)option.transform).anchoredPosition = new Vector2(i % 3 - 1, 1 - i / 3) * 110;
            var trigger = option.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            foreach (var (type, call) in new (UnityEngine.EventSystems.EventTriggerType, UnityEngine.Events.UnityAction)[] {
                         (UnityEngine.EventSystems.EventTriggerType.PointerDown, option.OptionDown), (UnityEngine.EventSystems.EventTriggerType.PointerUp, option.OptionUp) })
            {
                var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = type };
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(entry.callback, call);
                trigger.triggers.Add(entry);
            }
            Fill(option);
        }
        // The reminder's question ("do you have it?") waits hidden until it is asked.
        ((UIController)ui).reminderTracking.scriptVisualReminder.questionHaveResource.SetActive(false);
        // The shelf's cubes cards (both sets of cubes), its tab bar (in the trial, a tab for each product, from the tab
        // prefab), the trial preview's row prefab and the Calbenix covers (a tap on a cover picks it) and pet cards.
        var shelf = ((UIController)ui).gridShelf;
        shelf.cardWelveLorRedcap = shelf.cardWelveLor;
        var tabs = (UIGridShelfPreviewBarTabs)Add(shelf.rowTabs, "UIGridShelfPreviewBarTabs");
        tabs.tabObj = Template("TabShelfPreview", "UIGridShelfPreviewTab");
        Fill(tabs);
        ((UIController)ui).gridPreview.rowGridShelfPreview = Template("RowShelfPreview", "UIGridShelfPreviewRow", "imgDownloadPro", "imgDownloadLogo");
        Wire(((UIController)ui).gridPreview.rowGridShelfPreview.GetComponents<MonoBehaviour>());
        // The trial's form waits hidden; its name and e-mail fields, in it, are checked as their edit ends.
        var trialForm = ((UIController)ui).windowsTrialData;
        trialForm.containeTrialData.SetActive(false);
        foreach (var field in new[] { trialForm.inputTrialDataName, trialForm.inputTrialDataEmail1, trialForm.inputTrialDataEmail2 })
            field.transform.SetParent(trialForm.containeTrialData.transform, false);
        CheckedAsEditEnds((trialForm.inputTrialDataName, trialForm.ReviewNameTrialMode),
            (trialForm.inputTrialDataEmail1, trialForm.ReviewEmailTrialMode), (trialForm.inputTrialDataEmail2, trialForm.ReviewEmailTrialMode));
        shelf.cardCalbenix = Template("CardCalbenix", "UIGridCoverCalbenix", "imgDownload");
        shelf.cardCalbenix.AddComponent<Button>().onClick.AddListener(shelf.cardCalbenix.GetComponent<UIGridCoverCalbenix>().Touch);
        ((UIController)ui).gridCalbenixPetSelection.cardCalbenixPetsSelection = Template("CardCalbenixPet", "UIGridCoverCalbenixPetSelection", "imgDownload");
        Wire(((UIController)ui).gridCalbenixPetSelection.cardCalbenixPetsSelection.GetComponents<MonoBehaviour>());
        // The shelf shows in the canvas groups that the code turns on and off (ShowShelf, ShowShelfPreview, ShowShelfProducts,
        // ShowShelfPetsSelection), each off until a Display* turns it on: the shelf's group holds the preview's (its grid and
        // the trial's form), the products' (the grid and its covers' rows) and the pets selection's (its grid), as hiding the
        // shelf turns off the shelf's group alone (a nesting the repository does not name). The code and install windows and
        // the reminder that the grid holds stay where they were, out of them (the pets selection opens the code window too).
        var main = (UIController)ui;
        foreach (var part in new Component[] { shelf.uIWindowsCodeActivation, shelf.uIWindowsCaligrafiaApp, shelf.uIWindowsCaligrafiaAppAdvice, shelf.visualReminder })
            part.transform.SetParent(shelf.transform.parent, false);
        foreach (var (grid, group) in new (Component, CanvasGroup)[] { (main.gridPreview, main.canvasGroupShelfPreview),
                     (shelf, main.canvasGroupShelfProducts), (main.gridCalbenixPetSelection, main.canvasGroupShelfPetSelection) })
        {
            group.transform.SetParent(main.canvasGroupShelf.transform, false);
            grid.transform.SetParent(group.transform, false);
        }
        // The shelf's exit is in the group of the shelf's back button, which shows with the shelf (ShowShelf).
        shelf.contButtonExitShelf.transform.SetParent(main.canvasGroupShelButtonBack.transform, false);
        foreach (var group in new[] { main.canvasGroupShelf, main.canvasGroupShelfPreview, main.canvasGroupShelfProducts, main.canvasGroupShelfPetSelection, main.canvasGroupShelButtonBack })
            Hidden(group);
        // The parents' menu.
        var menu = Held("UIMenuWindows");
        if (menu == null) return;
        // The new child form's name and age are its two input fields (marked red when empty).
        Set(menu, "nameChildren", ((Component)Get(menu, "inputNameChildren")).gameObject);
        Set(menu, "ageChildren", ((Component)Get(menu, "inputAgeChildren")).gameObject);
        // The menu's bar (its close button) on the menu's canvas.
        Fill(Add(menu.gameObject, "UIMenuBar"));
        Carry(menu, "colorAvatarSelector", "Image", "UIColorSelector");
        var profile = Prefab(menu, "avatarProfileFieldParent", "UIMenuAvatarProfileField").GetComponents<Component>().Last();
        Carry((Component)Get(profile, "avatar"), "backgroundColor", "Image");
        // A profile's name, once edited, is saved as its edit ends.
        if (profile is UIMenuAvatarProfileField profileField) UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(profileField.inputNameChildren.onEndEdit, profileField.DisableInputField);
        // A progress row: its name, its bar (a filled image inside the bar's frame) and its icon, in that order.
        var progress = (Component)Get(menu, "uIMenuProgressSection");
        foreach (var field in new[] { "progressBarIntelligence", "progressBarIntelligenceBook" })
        {
            var row = Prefab(progress, field);
            var name = Child(row, "Name").AddComponent<Text>();
            var fill = Child(Child(row, "Bar"), "Fill").AddComponent<Image>();
            var icon = Child(row, "Icon").AddComponent<Image>();
            var bar = TypeOf("UIProgressChild") is System.Type type ? row.AddComponent(type) : null;
            Set(bar, "barProgress", fill);
            Set(bar, "imgIntelligence", icon);
            Fill(bar);
            var label = Get(bar, "nameIntelligence");
            label?.GetType().GetField("text").SetValue(label, name);
        }
        Prefab(progress, "progressParameter", "UIProgressParameters");
        // The account section: its rows (a header, the mode switches, the settings, more information) and the prefabs they are
        // made from.
        var account = (Component)Get(menu, "uIMenuAccountSection");
        Prefab(account, "objHeaderAccountParent", "UIHeaderAccountItem");
        Prefab(account, "objItemNormal", "UIItemAccountNormal");
        Prefab(account, "objItemTitle", "UIItemAccountTitle");
        Prefab(account, "objLineItem");
        var twofold = Prefab(account, "objItemExtendedDouble", "UIItemAccountExtendedDouble").GetComponents<Component>().Last();
        Carry(twofold, "checkmark", "Image", "UICheckmarkEnabled");
        var modeRow = Prefab(account, "objItemExtended", "UIItemAccountExtended").GetComponents<Component>().Last();
        Carry(modeRow, "pointSelector", "UIPointSelectorModeAR");
        Carry(modeRow, "checkmark", "UICheckmarkEnabled");
        // The canvases the content and licence rows open; the content one opens the catalogue.
        Prefab(account, "canvasContentActivities", "Canvas", "UIContentActivities");
        Prefab(account, "canvasContentLicense", "Canvas");
        // The code windows the mode rows open: each waits hidden in a holder (its back button hides the holder), with its own
        // code entry.
        foreach (var (holder, window) in new[] { ("windowsCodeActivationPleIQ", "windowsCAP"), ("windowsCodeActivationCalbenix", "windowsCalbenix") })
        {
            var box = (GameObject)Get(account, holder);
            var codeWindow = (Component)Get(account, window);
            codeWindow.transform.SetParent(box.transform, false);
            box.SetActive(false);
            var code = Add(Child(codeWindow.gameObject, "uICodeActivation"), "UICodeActivation");
            CodeParts(code, 1);
            Fill(code);
            Set(codeWindow, "uICodeActivation", code);
        }
        Rows(account, "headerItems", ("HEADER", "EMPTY"));
        // The mode switches, in the order the code gives them their modes: cubes, books, Calbenix.
        Rows(account, "modeARItems", ("ITEM_EXTEND", "SWICTH_MODE_AR"), ("ITEM_EXTEND", "SWICTH_MODE_AR"), ("ITEM_EXTEND", "SWICTH_MODE_AR"));
        var modes = (List<InfoItemAccount>)Get(account, "modeARItems");
        for (int i = 0; i < modes.Count; i++)
        {
            modes[i].appType = new[] { APPTYPE.WELVELOR, APPTYPE.CX, APPTYPE.CALBENIX }[i];
            modes[i].idTitle = "ui_account_mode_" + new[] { "cubes", "books", "calbenix" }[i];
            modes[i].idDesc = modes[i].idTitle + "_desc";
        }
        Rows(account, "configurationAppItems", ("ITEM_NORMAL", "SYNCHRO"), ("ITEM_NORMAL", "CONTENT"), ("ITEM_NORMAL", "LICENSE"), ("ITEM_NORMAL", "LANGUAGE"),
             ("ITEM_NORMAL", "COUNTRY"), ("ITEM_NORMAL", "ROLE"), ("ITEM_NORMAL", "NOTIFICATIONS"), ("ITEM_EXTEND_DOUBLE", "BREAK_TIME"),
             ("ITEM_EXTEND_DOUBLE", "CONTINUE_ACTIVITY"));
        Rows(account, "moreInfoItems", ("ITEM_NORMAL", "TUTORIAL"), ("ITEM_NORMAL", "FAQ"), ("ITEM_NORMAL", "RATE_APP"), ("ITEM_NORMAL", "VERSION"),
             ("ITEM_NORMAL", "ELIMINATE"), ("ITEM_NORMAL", "LOGOUT"));
    }

    /// <summary>
    /// The buttons whose onClick the inspector wires to a screen's touch method: (the screen's type, where its button is, the
    /// method). The button is on the object a field names ("container/field": in that container; "field.field" a field of the
    /// object a field holds), else on a child of that name, or on the screen's own object (""); a window's button sits in its canvas group.
    /// </summary>
    static readonly (string type, string at, string method)[] Taps =
    {
        ("OnboardingLoginSignUp", "contButtonsInitial/rectButtonIWantUseResource", "TouchButtonIWantUseMyResouce"),
        ("OnboardingLoginSignUp", "contButtonsInitial/rectButtonFreeResource", "TouchButtonFreeResouce"),
        ("OnboardingLoginSignUp", "contButtonsIWantUseReource/rectButtonCreateAccount", "TouchCreateAccount"),
        ("OnboardingLoginSignUp", "contButtonsIWantUseReource/rectButtonLoginAccount", "TouchButtonLoginAccount"),
        ("OnboardingLoginSignUp", "buttonContinue", "TouchButtonContinue"),
        ("OnboardingLoginSignUp", "buttonBack", "TouchButtonBack"),
        ("OnboardingLoginSignUp", "contConfirmationEmail/rectButtonConfirmationEmail", "TouchResendEmailConfirmation"),
        ("OnboardingLoginSignUp", "contConfirmationEmail/rectButtonContinueEmail", "TouchContinueEmailConfirmation"),
        ("OnboardingLoginSignUp", "contInputFieldsLogin/contTextForgetPassword", "TouchRecoverPassword"),
        ("OnboardingLoginSignUp", "buttonLogin", "ReviewUsersToLogin"),
        ("UIViewsController", "buttonRecoverPassword", "RecoveryPassword"),
        ("UIViewsController", "contWindowsMessageAssetBundle/ButtonBack", "GoBackMessageProblem"),
        ("UIMenuBar", "ButtonClose", "CloseMenu"),
        ("UIWindowsAccessActivities", "ButtonClose", "HideWindowsAccessActivities"),
        ("UIRoleOption", "", "TouchRole"),
        ("UIItemAccountNormal", "", "TouchButton"),
        ("UIItemAccountExtended", "", "TouchButton"),
        ("UIItemAccountExtendedDouble", "ButtonLeft", "TouchButtonLeft"),
        ("UIItemAccountExtendedDouble", "ButtonRight", "TouchButtonRight"),
        ("UIWindowsTimerToPlay", "ButtonSave", "TouchButtonSave"),
        ("UIWindowsMaintenance", "button", "TouchButton"),
        ("UIWindowsRoleSelector", "button", "TouchButtonContinue"),
        ("UIWindowsCountrySelector", "button", "TouchButtonContinue"),
        ("UIWindowsNotifications", "buttonSubscribe", "TouchSubscribe"),
        ("UIWindowsNotifications", "buttonUnsubscribe", "TouchUnsubscribe"),
        ("UIWindowsRate", "ButtonContinue", "TouchInContinue"),
        ("UIWindowsCodeActivation", "button", "TouchButtonActive"),
        ("UIWindowsCodeActivation", "buttonObtain", "TouchButtonObtain"),
        ("UIWindowsCodeActivation", "buttonObtainV0", "TouchButtonObtainCodeRenovation"),
        ("UIWindowsCodeActivationCalbenix", "button", "TouchButtonActive"),
        ("UIWindowsPermission", "rectButton", "TouchButton"),
        ("UIWindowsTrialMoreInfo", "ButtonAction", "TouchButtonAction"),
        ("UITutorial", "buttonContinue", "GoToNext"),
        ("UITutorial", "buttonBuyWelveLor", "GoToBuyWelveLor"),
        ("UICoinsIndicator", "coinCounter", "Touch"),
        ("UISwichModeAR", "buttonIcon", "TouchButton"),
        ("UIVisualReminder", "questionHaveResource/ButtonNo", "TouchNoOption"),
        ("UIController", "buttoShelfPetSelection", "TouchButtonPetsSelection"),
        // The camera screen's gear (hidden in the trial, UIController.cs:846) opens the parental gate; its sound switch; its
        // languages button (a name the repository does not give) shows and hides the language window, whose main-language
        // flag switches to that language; the sight-words switch; the break window's button (a name the repository does not
        // give) asks the gate for more time.
        ("UIController", "buttonMenu", "DisplayWindowsAccessMenu"),
        ("UIController", "btSwitchSound", "ChangeSoundBackground"),
        ("UIController", "ButtonLanguages", "DisplayLanguages"),
        ("UIController", "windowsLanguages/buttonPrimaryLang", "SetPrimaryLanguage"),
        ("SightWordSwitcher", "", "SightWordSwitcherController"),
        ("UIController", "uIWindowsBreakTime.canvasGroupWindowsBreakTime/ButtonPlayMore", "AprovedPlayMore"),
        ("UIController", "barSmartBook/iconSprite", "TouchOpenShelf"), // the bar's shelf button, its icon the book's or Calbenix's (the repository names no button)
        ("UIWindowsTrialData", "containeTrialData/ButtonContinue", "ContinueOpenFreeMode"), // the trial form's send button (unnamed in the repository)
        ("UIGridShelfPetsSelection", "ButtonSeeInAR", "TouchSeeInAR"),
        ("UIGridShelf", "contButtonExitShelf", "TouchButtonBack"),
        ("UICalbenixWindowsProcess3DColoring", "view1/ButtonSendEmail", "TouchButtonSendEmail"),
        ("UICalbenixWindowsProcess3DColoring", "view2/ButtonOpenLink", "TouchButtonOpenLink"),
        ("UICalbenixWindowsProcess3DColoring", "ButtonScan", "TouchButtonScan"), // the repository names no button for it
        ("Challenge_VIS_NAT_3D_Coloring_1", "ButtonBack", "TouchButtonBack"), // nor for its back, on its canvas over the grid and the AR view
        ("UICalbenixWindowsProcessMasterPieces", "view1/ButtonSendEmail", "TouchButtonSendEmail"),
        ("UICalbenixWindowsProcessMasterPieces", "view2/ButtonOpenLink", "TouchButtonOpenLink"),
        ("UICalbenixWindowsProcessMasterPieces", "ButtonOpenCategory", "OpenCategory"), // the repository names no button for it
        ("UICalbenixWindowsProcessModeling", "ButtonSeeTutorial", "TouchSeeTutorial"),
        // The Calbenix process and activation windows' backgrounds (a name the repository does not give) close them, as a tap
        // outside the window does.
        ("UICalbenixWindowsProcess3DColoring", "Background", "TouchBackground"),
        ("UICalbenixWindowsProcessMasterPieces", "Background", "TouchBackground"),
        ("UICalbenixWindowsActivation3DColoring", "Background", "TouchBackground"),
        ("UICalbenixWindowsActivationMasterPieces", "Background", "TouchBackground"),
        ("UICalbenixWindowsActivationModeling", "Background", "TouchBackground"),
        ("Challenge_KIN_VIS_Modeling_Clay_1", "ButtonBack", "TouchButtonBack"),
        // The challenges that hide the shared exit have their own, which the repository does not name: the zeppelin colouring's
        // back, the syllables' colouring's, the cursive letters' and the space letters' exit (on its challenge's canvas).
        ("ARColoringSceneBase", "ButtonBack", "TouchButtonBack"),
        ("Challenge_LIN_VIS_Coloring_Syllables_2", "ButtonExit", "TouchButtonExit"),
        ("Challenge_KIN_LIN_Cursive_Letters_Lower", "ButtonExit", "TouchButtonExit"),
        ("Challenge_KIN_LIN_Cursive_Letters_Pair", "ButtonExit", "TouchButtonExit"),
        ("SpaceLetters", "challenge/ButtonExit", "TouchButtonExit"),
        ("Challenge_KIN_VIS_Pattern_Trace_1", "buttonBack", "OnBackButtonPress"), // the back its tracing shows for the exit it hides
        ("Challenge_KIN_LIN_Cursive_Letters_Pair", "canvasGroupButtonNext/ButtonNext", "TouchNextOption"), // the repository names no button for it
        ("Challenge_VIS_KIN_Master_Pieces_Calbenix_1", "buttonBack", "GoBackSelector"),
        ("Challenge_VIS_MAT_Step_Drawing_1", "materialView/ButtonYes", "OnMaterialsYes"),
        ("Challenge_VIS_MAT_Step_Drawing_1", "materialView/ButtonNo", "OnMaterialsNo"),
        ("Challenge_VIS_MAT_Step_Drawing_1", "strokeQuestionContainer/ButtonDrawn", "OnStrokeDrawn"),
        ("Challenge_VIS_MAT_Step_Drawing_1", "strokeQuestionContainer/ButtonNotDrawn", "OnStrokeNotDrawn"),
        ("SoundRecorder", "buttonRecord", "OnPressRecord"),
        ("SoundRecorder", "buttonStopRecord", "OnPressStopRecord"),
        ("SoundRecorder", "buttonPlay", "OnPressPlay"),
        ("SoundRecorder", "buttonStop", "OnPressStop"),
        // The read-aloud step's buttons, which the repository does not name: record (its icons toggle record and stop) in
        // its record view; listen, ok and retry in its playback view.
        ("SoundPlaybackReadDynamic", "recordView/ButtonRecord", "PressRecord"),
        ("SoundPlaybackReadDynamic", "playbackView/ButtonListen", "PlayRecording"),
        ("SoundPlaybackReadDynamic", "playbackView/ButtonOk", "OnPressOk"),
        ("SoundPlaybackReadDynamic", "playbackView/ButtonRetry", "OnPressRetry"),
        ("UICalbenixItemGrid3DColoring", "", "Touch"),
        ("UICalbenixItemGridOptionModeling", "", "Touch"),
        ("UITemplateDrawOption", "", "Touch"),
        ("UITemplateDrawOption_Calbenix", "", "Touch"),
        ("CalbenixStepDrawingItem", "", "Touch"),
        ("UIStorieOptionFSC", "", "Touch"),
        ("RotatingCard", "", "Touched"),
        ("UIGridShelfPreviewRow", "", "Touch"),
        ("UIGridCoverCalbenixPetSelection", "", "TouchPetCover"),
        ("UIMenuWindows", "rectButtonAddNProfile", "DisplayWindowAddNewProfileChildren"),
        ("UIMenuWindows", "contAddProfile/ButtonAddProfile", "AddNewProfileChild"),
        ("UIMenuAvatarProfileField", "", "SelectChildren"),
        ("UIMenuAvatarProfileField", "editButton", "EnableInputField"),
        ("UIMenuAvatarProfileField", "removeButton", "EliminateChildren"),
    };

    static void Wire() => Wire(building.ToArray());

    static void Wire(IEnumerable<Component> components)
    {
        foreach (var c in components)
            for (var type = c.GetType(); type.Assembly == Project; type = type.BaseType)
                foreach (var (_, at, method) in Taps.Where(t => t.type == type.Name))
                {
                    var path = at.Split('/');
                    var container = path.Length > 1 ? ObjectOf(c, path[0]) : (Get(c, "canvasGroup") as CanvasGroup)?.gameObject ?? c.gameObject;
                    var go = path[^1] == "" ? c.gameObject : ObjectOf(c, path[^1]) ?? Child(container, path[^1]);
                    if (go.transform.parent == c.transform) go.transform.SetParent(container.transform, false);
                    (go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddListener(
                        (UnityEngine.Events.UnityAction)System.Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), c, method));
                }
    }

    static GameObject ObjectOf(Component c, string field) => field.Split('.').Aggregate((object)c, (o, f) => Get(o as Component, f)) switch { GameObject go => go, Component part => part.gameObject, _ => null };

    /// <summary>A text object (named text...) carries its Text; an input field has the Placeholder and Text children Unity gives it, and a Border.</summary>
    static void UnityParts(GameObject go)
    {
        if (go.name.StartsWith("text") && go.GetComponent<Text>() == null && go.GetComponent<Component>() is Transform && go.GetComponents<Component>().Length == 1)
            go.AddComponent<Text>();
        var field = go.GetComponent<InputField>();
        if (field != null && go.transform.Find("Placeholder") == null)
        {
            foreach (var part in new[] { "Placeholder", "Text" }) Child(go, part).AddComponent<Text>();
            // The app's fields are framed by a Border image that turns green or red as the input is checked.
            Child(go, "Border").AddComponent<Image>();
        }
        foreach (Transform child in go.transform.Cast<Transform>().ToArray()) UnityParts(child.gameObject);
    }

    /// <summary>Puts components (project types or UnityEngine/UI ones) on the object a field holds, their own fields given too.</summary>
    static void Carry(Component owner, string field, params string[] types)
    {
        var go = Get(owner, field) as GameObject;
        if (go == null) return;
        foreach (var type in types.Select(TypeOf).Where(type => type != null)) Fill(go.GetComponent(type) ?? go.AddComponent(type));
    }

    /// <summary>Gives a field a prefab (an asset outside the scene, run only once instantiated) carrying those components.</summary>
    static GameObject Prefab(Component owner, string field, params string[] types)
    {
        var go = Resources.Load<GameObject>(field);
        go.AddComponent<RectTransform>();
        foreach (var type in types.Select(TypeOf).Where(type => type != null)) Fill(go.AddComponent(type));
        Set(owner, field, go);
        return go;
    }

    static void Fill(Component c)
    {
        if ((object)c == null || c.GetType().Assembly != Project) return;
        building.Add(c);
        Serialized(c, 1);
        UnityParts(c.gameObject);
    }

    /// <summary>Gives the object a component by its name: an engine one once, one of the project's filled as a scene's are.</summary>
    static Component Carry(GameObject go, string type)
    {
        if (Project.GetType(type) == null) return go.GetComponent(TypeOf(type)) ?? go.AddComponent(TypeOf(type));
        var c = Add(go, type);
        Serialized(c, 0);
        // A piece the finger presses or drags is as big as its own pictures and texts.
        if (c is ChallengeCard || c is UnityEngine.EventSystems.IPointerDownHandler || c is UnityEngine.EventSystems.IDragHandler) Filled(c);
        // The inspector data a scene or prefab gives that type (Resources/SceneData/<type>), as Play gives a scene's own.
        if (Resources.Load<TextAsset>("SceneData/" + c.GetType().Name) is TextAsset data) JsonUtility.FromJsonOverwrite(data.text, c);
        return c;
    }

    /// <summary>A piece's own pictures and texts fill it (a card's picture is the card's size).</summary>
    static void Filled(Component c)
    {
        foreach (var f in SerializedFields(c.GetType()))
            if (f.GetValue(c) is Graphic graphic && graphic.transform.parent == c.transform) Stretched(graphic);
    }

    /// <summary>Puts a holder of that name between the object and its parent ("^Name" in the parts' tables); gives the holder.</summary>
    static GameObject Holder(GameObject go, string name)
    {
        var holder = Child(go.transform.parent.gameObject, name);
        go.transform.SetParent(holder.transform, false);
        return holder;
    }

    static System.Type TypeOf(string name) =>
        Project.GetType(name) ?? typeof(Text).Assembly.GetType("UnityEngine.UI." + name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
        ?? typeof(UnityEngine.EventSystems.EventTrigger).Assembly.GetType("UnityEngine.EventSystems." + name)
        ?? typeof(TMPro.TMP_Text).Assembly.GetType(name);

    /// <summary>Fills a list of InfoItemAccount rows (kind of row, function) as the inspector lists them.</summary>
    static void Rows(Component section, string field, params (string type, string function)[] rows)
    {
        if (!(Get(section, field) is System.Collections.IList list)) return;
        var info = Project.GetType("InfoItemAccount");
        foreach (var (type, function) in rows)
        {
            var row = System.Activator.CreateInstance(info);
            info.GetField("type").SetValue(row, System.Enum.Parse(Project.GetType("TYPE_ITEM_ACCOUT"), type));
            info.GetField("typeFuction").SetValue(row, System.Enum.Parse(Project.GetType("TYPE_FUCTION_ACCOUT"), function));
            // A row's title and description are text keys; the header has none.
            string key = function == "EMPTY" ? "" : "ui_account_" + function.ToLowerInvariant();
            info.GetField("idTitle").SetValue(row, key);
            info.GetField("idDesc").SetValue(row, type.StartsWith("ITEM_EXTEND") ? key + "_desc" : "");
            list.Add(row);
        }
    }

    /// <summary>An object of the scene made a button, over its own image.</summary>
    static Button Tappable(GameObject go)
    {
        if (go.GetComponent<Image>() == null) go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static void Hidden(CanvasGroup group)
    {
        if (group == null) return;
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    static Component Held(string typeName) => building.FirstOrDefault(b => b.GetType().Name == typeName);

    static object Get(Component c, string field) =>
        c?.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(c);
}
