// The AR model scenes: AROneModel (one bin, four items) and ARFourModel (four bins, the level map,
// the wish well).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
    /// <summary>
    /// Builds the one-bin scene on top of the camera and canvas that ARScene makes. The bin and the
    /// four items hang under TargetRubbish or AllGarbage, while the UI slots sit on the canvas. The
    /// final GameObject.Find depends on ARScene having created ARCamera first.
    /// </summary>
    static void BuildAROneModel()
    {
        GameObject canvas = ARScene();
        AROneModelScene s = Go("AROneModelScene").Add<AROneModelScene>();
        s.m_BackBack = Btn("BackBtn", canvas).gameObject;
        // ModelTarget fills four scene fields through its out parameters and returns the behaviour
        // for a fifth.
        s.m_ModelTargetBehaviour = ModelTarget("rubbishONE", out s.m_Show3DCamera, out s.Rubbish_FoundParent, out s.Rubbish_LostParent, out s.TargetRubbish);
        s.m_ModelTargetView = Tex("ModelTargetView");
        // The bin sits 300 units below TargetRubbish in its local space.
        GameObject bin = Go("lajitong_an", s.TargetRubbish.gameObject, 0, -300);
        s.m_Trash1 = bin.Add<TranshInfo>();
        s.mAction = bin.Add<Animator>();
        // The same Material instance goes to the scene field and to the renderer's sharedMaterial,
        // so a change made through either shows on the bin.
        s.m_Trash_ma = new Material { name = "m_Trash_ma" };
        bin.Add<MeshRenderer>().sharedMaterial = s.m_Trash_ma;
        s.m_Trash_tex = new Texture2D[6];
        // The paths run from Trash/tex0 to Trash/tex5. A missing asset leaves a null entry.
        for (int i = 0; i < 6; i++) s.m_Trash_tex[i] = Tex("Trash/tex" + i);
        s.dui = Hide(Txt("Dui", canvas, "√").gameObject);
        s.cuo = Hide(Txt("Cuo", canvas, "×").gameObject);
        s.m_Right = Txt("RightScore", canvas, "0");
        s.m_Wrong = Txt("WrongScore", canvas, "0");

        s.m_AllGarbage = Go("AllGarbage");
        ChoiceTheGarbage choice = s.m_AllGarbage.Add<ChoiceTheGarbage>();
        choice.m_GarbageEnter = Go("GarbageEnter", bin).transform;
        choice.m_GarbageList = new List<BoxCollider>();
        s.m_Garbagelist = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // x = -300 + 200 * i places the items at -300, -100, 100 and 300, all at y 300 under
            // AllGarbage, which is a root object in this scene.
            GameObject g = Go("Garbage" + i, s.m_AllGarbage, -300 + 200 * i, 300);
            g.tag = "card";
            Go("GarbageName", g).Add<TextMesh>();
            Go("tietupian", g).Add<MeshRenderer>().sharedMaterial = new Material();
            BoxCollider box = g.Add<BoxCollider>();
            box.size = new Vector3(10, 10, 10);
            // Each item's collider and its GameObject are added in the same iteration, so index i
            // refers to the same item in choice.m_GarbageList and s.m_Garbagelist.
            choice.m_GarbageList.Add(box);
            s.m_Garbagelist.Add(g);
        }

        GameObject panel = Hide(Ui("SetTrashPanel", canvas));
        s.m_SetTrashPanel = Rect(panel);
        // These four toggles get no ToggleGroup, so any number of them can be on at once.
        s.m_Recycle_t = Tog("RecycleToggle", panel, "可回收物");
        s.m_Harmful_t = Tog("HarmfulToggle", panel, "有害垃圾");
        s.m_Wet_t = Tog("WetToggle", panel, "湿垃圾");
        s.m_Dry_t = Tog("DryToggle", panel, "干垃圾");
        // The switch button is a child of the canvas, not of the hidden panel, so it stays visible
        // while the panel is hidden.
        s.m_SwitehcTranshBtn = Btn("SwitchTrashBtn", canvas, "换垃圾桶");

        GameObject lost = Ui("LostTargetPanel", canvas);
        s.m_LostTargePanel = Rect(lost);
        s.m_Wall = Ui("Wall", lost);
        // One TrashEnter marker, at the same offset of 0, -300 as the bin, is shared by all four
        // ClickGarbageItem components.
        Transform enter = Ui("TrashEnter", canvas, 0, -300).transform;
        s.m_GarbageUIlist = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // The slots use the same x spacing as the items: -300, -100, 100 and 300.
            GameObject u = Ui("GarbageUI" + i, lost, -300 + 200 * i, 0);
            u.Add<Button>();
            ClickGarbageItem c = u.Add<ClickGarbageItem>();
            c.m_Enter = enter;
            c.m_wall = s.m_Wall;
            GameObject icon = Ui("garbageIcon", u);
            icon.Add<RawImage>();
            // The Text is nested under an Image object, which sits under the icon.
            Txt("Text", Ui("Image", icon));
            s.m_GarbageUIlist.Add(u);
        }
        // AddResultPanel returns the result component so it can be linked back to this scene. The
        // four-bin builder ignores the return value.
        AddResultPanel(canvas).m_AROneModelScene = s;
        GameObject.Find("ARCamera").GetComponent<ChangeARDataSet>().OneRubbish();
    }

    /// <summary>
    /// Builds the four-bin scene. Each bin, its canvas marks and its label are made together in one
    /// loop and then copied into the numbered fields. Ten answer tips, ten items and ten UI slots
    /// are made together in a second loop. The level, wish well, result and tip panels are added
    /// afterwards, and the data set switch comes last.
    /// </summary>
    static void BuildARFourModel()
    {
        GameObject canvas = ARScene();
        ARFourModelScene s = Go("ARFourModelScene").Add<ARFourModelScene>();
        // ARScene already added a CanvasScaler to the canvas, so GetComponent finds that one
        // rather than adding a second.
        s.m_CanvasScaler = canvas.GetComponent<CanvasScaler>();
        s.m_BackBack = Btn("BackBtn", canvas).gameObject;
        s.m_ModelTargetBehaviour = ModelTarget("rubbishFour", out s.m_Show3DCamera, out s.Rubbish_FoundParent, out s.Rubbish_LostParent, out s.TargetRubbish);
        s.m_ModelTargetView = Tex("ModelTargetView");

        GameObject tipRoot = Ui("ShowRightTip", canvas);
        ShowRightTip rightTip = tipRoot.Add<ShowRightTip>();
        rightTip.m_WallPanel = Ui("WallPanel", tipRoot);
        rightTip.m_WallPanel.SetActive(false);
        GameObject labels = Ui("SetTrash", canvas);
        s.m_SetTrash = labels.transform;
        // The local arrays collect each bin's parts inside the loop, and are then copied into the
        // scene's and the tip's numbered fields.
        TranshInfo[] bins = new TranshInfo[4];
        Material[] mats = new Material[4];
        Transform[] tips = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // x = -450 + 300 * i gives -450, -150, 150 and 450. The same x places the bin, its
            // Enter marker on the canvas and its label.
            float x = -450 + 300 * i;
            GameObject bin = Go("lajitong" + (i + 1), s.TargetRubbish.gameObject, x, 0);
            bin.tag = "Trashcan";
            // The tag and the collider are set together on every bin.
            bin.Add<BoxCollider>().size = new Vector3(20, 20, 20);
            bin.Add<Animator>();
            bins[i] = bin.Add<TranshInfo>();
            bins[i].m_Dui = Hide(Txt("Dui" + (i + 1), canvas, "√").gameObject);
            bins[i].m_Wrong = Hide(Txt("Wrong" + (i + 1), canvas, "×").gameObject);
            bin.Add<SetEnterPosition>().UI = Ui("Enter" + (i + 1), canvas, x, 0).transform;
            mats[i] = new Material { name = "m_Trash_ma" + (i + 1) };
            bin.Add<MeshRenderer>().sharedMaterial = mats[i];
            tips[i] = Hide(Txt("RightTip" + (i + 1), tipRoot, "应该放这里").gameObject).transform;
            // Labels are named from types, so bin i lines up with dry, wet, harmful and recycle in
            // that order, each label placed 300 below its bin.
            GameObject label = Ui(types[i] + "Label", labels, x, -300);
            label.Add<RawImage>().texture = Tex("TrashLabel/" + types[i]);
            label.Add<TrashLabelItem>().m_TranshType = types[i];
        }
        // The chained assignment gives the scene and the right tip the same TranshInfo instance
        // for each bin.
        s.m_Trash1 = rightTip.m_TranshInfo1 = bins[0];
        s.m_Trash2 = rightTip.m_TranshInfo2 = bins[1];
        s.m_Trash3 = rightTip.m_TranshInfo3 = bins[2];
        s.m_Trash4 = rightTip.m_TranshInfo4 = bins[3];
        s.m_Trash_ma1 = mats[0];
        s.m_Trash_ma2 = mats[1];
        s.m_Trash_ma3 = mats[2];
        s.m_Trash_ma4 = mats[3];
        rightTip.m_TranshRightTip1 = tips[0];
        rightTip.m_TranshRightTip2 = tips[1];
        rightTip.m_TranshRightTip3 = tips[2];
        rightTip.m_TranshRightTip4 = tips[3];
        // Only the first bin's Animator is stored as mAction.
        s.mAction = bins[0].GetComponent<Animator>();

        GameObject answerTip = Ui("AnswerTip", canvas);
        s.m_AnswerTip = answerTip.transform;
        s.m_AnswerTipList = new List<Transform>();
        // Unlike in the one-bin scene, AllGarbage here is a child of TargetRubbish, 300 units
        // above it.
        s.m_AllGarbage = Go("AllGarbage", s.TargetRubbish.gameObject, 0, 300);
        s.m_Garbagelist = new List<GameObject>();
        GameObject lost = Ui("LostTargetPanel", canvas);
        s.m_LostTargePanel = Rect(lost);
        s.m_GarbageUIlist = new List<GameObject>();
        // Each iteration adds one answer tip, one item and one UI slot, so index i matches across
        // m_AnswerTipList, m_Garbagelist and m_GarbageUIlist. x = -450 + 100 * i runs from -450 to
        // 450.
        for (int i = 0; i < 10; i++)
        {
            GameObject tip = Ui("AnswerTip" + i, answerTip);
            Txt("Right_tip", tip, "√");
            Txt("wrong_Tip", tip, "×");
            s.m_AnswerTipList.Add(tip.transform);
            GameObject g = Go("Garbage" + i, s.m_AllGarbage, -450 + 100 * i, 0);
            Go("GabageName", g).Add<TextMesh>();
            Go("tietupian", g).Add<MeshRenderer>().sharedMaterial = new Material();
            g.Add<GarbageItemInfo>();
            s.m_Garbagelist.Add(g);
            // UI slots are named by their index alone, from "0" to "9".
            GameObject u = Ui(i.ToString(), lost, -450 + 100 * i, 0);
            u.Add<Image>();
            GameObject icon = Ui("garbageIcon", u);
            icon.Add<RawImage>();
            Txt("Text", Ui("Image", icon));
            u.Add<GarbageUIItemInfo>();
            s.m_GarbageUIlist.Add(u);
        }

        BuildLevelPanel(canvas);
        BuildWishWell(canvas);
        AddResultPanel(canvas);
        AddTipPanel(canvas);
        GameObject.Find("ARCamera").GetComponent<ChangeARDataSet>().FourRubbish();
    }

    /// <summary>
    /// The level items are named "1" to "20" under AllLevels. Each gets the same fixed set of
    /// children: Text, Lock, currentTip, three stars and the two wish buttons.
    /// </summary>
    static void BuildLevelPanel(GameObject canvas)
    {
        GameObject lp = Ui("LevelPanel", canvas);
        LevelPanel l = lp.Add<LevelPanel>();
        l.m_btnBack = Btn("LevelBackBtn", lp, "返回");
        GameObject all = Ui("AllLevels", lp);
        l.m_AllLevels = all.transform;
        for (int i = 1; i <= 20; i++)
        {
            GameObject item = Ui(i.ToString(), all);
            item.Add<LevelItem>();
            Txt("Text", item);
            Txt("Lock", item, "未解锁");
            Txt("currentTip", item, "当前关卡");
            GameObject stars = Ui("stars", item);
            // Three children named star1 to star3, each holding a Text named star.
            for (int k = 1; k <= 3; k++) Txt("star", Ui("star" + k, stars), "★");
            GameObject wish = Ui("WishContain", item);
            Btn("ShowNotWishBtn", wish, "许愿");
            Btn("ShowWishBtn", wish, "看愿望");
        }
        GameObject help = Ui("HelpTipPanel", lp);
        l.m_HelpTipPanel = help;
        l.m_hepTip1 = Txt("HelpTip1", help, "找到垃圾桶模型，把标签拖到垃圾桶上").gameObject;
        l.m_hepTip2 = Txt("HelpTip2", help, "把垃圾拖进正确的垃圾桶").gameObject;
        l.m_hepTip2.SetActive(false);
        // The numbering crosses over: CloseTipBtn2 is a child of the first tip, and CloseTipBtn1
        // is a child of the second tip, which starts inactive.
        l.m_CloseTipBtn2 = Btn("CloseTipBtn2", l.m_hepTip1, "下一步");
        l.m_CloseTipBtn1 = Btn("CloseTipBtn1", l.m_hepTip2, "知道了");
        // The Loading image is a child of the canvas, not of the level panel.
        l.m_Loading = Ui("Loading", canvas).Add<Image>();
    }

    /// <summary>
    /// Two hidden panels are made, one for choosing wishes and one for showing them.
    /// </summary>
    static void BuildWishWell(GameObject canvas)
    {
        GameObject wp = Hide(Ui("WishWellPanel", canvas));
        WishWellPanel w = wp.Add<WishWellPanel>();
        GameObject child = Ui("ChildWishDropdown", wp);
        w.m_ChildrenWishDropdown = child.Add<Dropdown>();
        // The chained assignment makes the dropdown's caption and the label field the same Text,
        // and likewise for the parent dropdown.
        w.m_ChildrenWishDropdown.captionText = w.ChildrenWishDropdown_Label = Txt("ChildWishLabel", child);
        w.ChildrenCustom_Label = Txt("ChildCustomLabel", child);
        GameObject parent = Ui("ParentWishDropdown", wp);
        w.m_ParentWishDropdown = parent.Add<Dropdown>();
        w.m_ParentWishDropdown.captionText = w.ParentWishDropdown_Label = Txt("ParentWishLabel", parent);
        w.ParentCustom_Label = Txt("ParentCustomLabel", parent);
        w.m_BtnOk = Btn("WishOkBtn", wp, "许愿");
        w.m_CloseBtn = Btn("WishCloseBtn", wp, "关闭");
        // The custom panel is hidden inside the hidden wish well, so it shows only after both
        // scales are restored.
        GameObject custom = Hide(Ui("CustomPanel", wp));
        w.m_CustomPanel = custom.transform;
        w.m_CustomText = Ui("CustomText", custom).Add<InputField>();
        w.m_SureCustomBtn = Btn("SureCustomBtn", custom, "确定");
        w.m_CancelstomBtn = Btn("CancelCustomBtn", custom, "取消");

        GameObject sp = Hide(Ui("ShowWishWellPanel", canvas));
        ShowWishWellPanel show = sp.Add<ShowWishWellPanel>();
        show.m_ChildWish = Txt("ChildWish", sp);
        show.m_ParentWish = Txt("ParentWish", sp);
        show.m_BtnOk = Btn("ShowWishOkBtn", sp, "确定");
    }
}
