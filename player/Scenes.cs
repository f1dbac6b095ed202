// The scene builders, one per scene name the code loads: each makes the objects its scripts look up
// or are handed, under the names they find, and wires their public fields. No scene logic here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;
using static Build;

static partial class Scenes
{
    /// <summary>
    /// The order matters because index i picks a bin's type in the card quiz, and a bin's label in
    /// the four-bin scene.
    /// </summary>
    static readonly string[] types = { "dry", "wet", "harmful", "recycle" };

    /// <summary>
    /// Maps each scene name used by Game.Load and the scripts to its builder. The "wwwError" scene
    /// is built inline, since it is just a canvas with one Text.
    /// </summary>
    public static void Register()
    {
        Host.scenes["Start"] = BuildStart;
        Host.scenes["QRAcitveScene"] = BuildQRAcitveScene;
        Host.scenes["wwwError"] = () => Txt("Tip", Ui("UICanvas"), "网络连接失败，请检查网络后重新打开");
        Host.scenes["MainMenu"] = BuildMainMenu;
        Host.scenes["ARCard_Lean"] = BuildARCardLean;
        Host.scenes["ARCard_Ques"] = BuildARCardQues;
        Host.scenes["AROneModel"] = BuildAROneModel;
        Host.scenes["ARFourModel"] = BuildARFourModel;
        Host.scenes["Question"] = BuildQuestion;
    }

    /// <summary>
    /// The splash scene has no canvas. AudioManager's Start plays m_BGMusic, so the sources and the
    /// clip are assigned right after the component is added.
    /// </summary>
    static void BuildStart()
    {
        GameObject audio = Go("AllAudioSource");
        AudioManager am = audio.Add<AudioManager>();
        am.m_BGMusic = Go("BGMusic", audio).Add<AudioSource>();
        am.m_BGMusic.clip = Resources.Load<AudioClip>("Audio/bgmusic");
        am.m_Sound = Go("Sound", audio).Add<AudioSource>();
        GameObject star = Go("StarScene");
        // StarScene receives the audio object itself, not the AudioManager component.
        star.Add<StarScene>().m_AllAudioSource = audio;
        star.Add<Judgment>();
    }

    static void BuildQRAcitveScene()
    {
        GameObject canvas = Ui("UICanvas");
        ActiveQCodeView v = Go("ActiveQCodeView").Add<ActiveQCodeView>();
        v.e_qrController = Go("QRCamera").Add<QRCodeDecodeController>();
        v.scanLineObj = Ui("ScanLine", canvas);
        v.m_ManualInputBtn = Btn("ManualInputBtn", canvas, "手动输入激活码").gameObject;
        GameObject panel = Hide(Ui("WriteQRcodePanel", canvas));
        v.m_WriteQRcodePanel = panel.transform;
        v.m_InputQRcodeNo = Ui("InputQRcodeNo", panel).Add<InputField>();
        v.m_SureBtn = Btn("SureBtn", panel, "确定").gameObject;
        v.m_CloseBtn = Btn("CloseBtn", panel, "关闭").gameObject;
        v.tipText = Txt("TipText", canvas);
        // The tip Text is created on the canvas and then hidden at once.
        Hide(v.tipText.gameObject);
        AddTipPanel(canvas);
    }

    /// <summary>
    /// Btn gives the OK button no label. The Text made next, with the same name, becomes its label
    /// and is kept as m_BtnText.
    /// </summary>
    static void AddTipPanel(GameObject canvas)
    {
        GameObject p = Hide(Ui("TipPanel", canvas));
        TipPanel t = p.Add<TipPanel>();
        t.m_Title = Txt("TipTitle", p);
        t.m_Msg = Txt("TipMsg", p);
        t.m_OkBtn = Btn("TipOkBtn", p);
        t.m_BtnText = Txt("TipOkBtn", t.m_OkBtn.gameObject);
        t.m_CloseBtn = Btn("TipCloseBtn", p, "X");
    }

    /// <summary>
    /// Returns the component so that callers can link the panel back to their scene.
    /// </summary>
    static ShowOneModelResultPanel AddResultPanel(GameObject canvas)
    {
        GameObject p = Hide(Ui("ResultPanel", canvas));
        ShowOneModelResultPanel r = p.Add<ShowOneModelResultPanel>();
        r.m_RightResult = Txt("RightResult", p);
        r.m_WrongResult = Txt("WrongResult", p);
        r.m_CloseBtn = Btn("ResultCloseBtn", p, "关闭");
        return r;
    }

    /// <summary>What every AR scene has: the event system, the AR camera and the UI canvas.</summary>
    static GameObject ARScene()
    {
        // Each AR scene gets its own EventSystem, so UI input works there.
        Go("EventSystem").Add<EventSystem>();
        GameObject cam = Go("ARCamera");
        // Camera.main finds the camera tagged MainCamera, and ChoiceTheTrash casts its tap rays
        // through it.
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        cam.Add<SetAutoFocus>();
        // AROneModel and ARFourModel later look up ChangeARDataSet by finding this object by its
        // name, ARCamera.
        cam.Add<ChangeARDataSet>();
        GameObject canvas = Ui("UICanvas");
        canvas.Add<CanvasScaler>();
        canvas.Add<GraphicRaycaster>();
        return canvas;
    }

    /// <summary>One image target per card, named by the item's GarbageID.</summary>
    static void CardTargets()
    {
        // This reads the keys of the loaded garbage table, so the table must be loaded before the
        // scene is built. An empty table yields no card targets.
        foreach (string id in GarbageInfoListMgr.instance.idDataDic.Keys)
        {
            GameObject t = Go(id);
            t.Add<TrackableBehaviour>().TrackableName = id;
            t.Add<DefaultTrackableEventHandler>();
        }
    }

    static void BuildARCardLean()
    {
        GameObject canvas = ARScene();
        Go("GarbageDescCh").Add<AudioSource>();
        Go("GarbageDescEN").Add<AudioSource>();
        ARCardLeanScene s = Go("ARCardLeanScene").Add<ARCardLeanScene>();
        s.m_BackBack = Btn("BackBtn", canvas).gameObject;
        s.GarbageIconParent = Ui("GarbageIconParent", canvas);
        s.m_GarbageIcon = Ui("GarbageIcon", s.GarbageIconParent).Add<RawImage>();
        s.m_GarbageIntro = Txt("GarbageIntro", canvas);
        // These two objects are Buttons, named after their labels.
        s.m_Toggle_CH = Btn("中", canvas, "中");
        s.m_Toggle_En = Btn("EN", canvas, "EN");
        s.m_ScanLine = Ui("ScanLine", canvas);
        CardTargets();
    }

    static void BuildARCardQues()
    {
        GameObject canvas = ARScene();
        ARCardQuesScene s = Go("ARCardQuesScene").Add<ARCardQuesScene>();
        s.m_BackBack = Btn("BackBtn", canvas).gameObject;
        s.dui = Txt("Dui", canvas, "√").gameObject;
        s.cuo = Txt("Cuo", canvas, "×").gameObject;
        GameObject icon = Ui("GarbageIconParent", canvas);
        s.m_GarbageIconParent = Rect(icon);
        s.m_GarbageIcon = Ui("GarbageIcon", icon).Add<RawImage>();
        s.m_rightScore = Txt("RightScore", canvas, "0");
        s.m_wrongScore = Txt("WrongScore", canvas, "0");
        s.tex_dry_native = Tex("Trash/dry_native");
        s.tex_dry_Shanghai = Tex("Trash/dry_Shanghai");
        s.tex_Wet_native = Tex("Trash/wet_native");
        s.tex_Wet_ShangHai = Tex("Trash/wet_Shanghai");
        s.mat_dry = new Material { name = "mat_dry" };
        s.mart_Wet = new Material { name = "mart_Wet" };
        // The bins sit at x -300, -100, 100 and 300, with y -600. The 150 collider lets
        // ChoiceTheTrash's raycast hit each bin.
        for (int i = 0; i < 4; i++)
        {
            GameObject bin = Go(types[i] + "Bin", null, -300 + 200 * i, -600);
            bin.Add<BoxCollider>().size = new Vector3(150, 150, 150);
            bin.Add<Animator>();
            bin.Add<ChoiceTheTrash>().m_TrashType = types[i];
            // Bin 0 (dry) and bin 1 (wet) share the scene's two materials, while harmful and
            // recycle each get a fresh material.
            bin.Add<MeshRenderer>().sharedMaterial = i == 0 ? s.mat_dry : i == 1 ? s.mart_Wet : new Material();
        }
        // types[0] + "Bin" is "dryBin", so mAction is the first bin's Animator.
        s.mAction = GameObject.Find("dryBin").GetComponent<Animator>();
        AddResultPanel(canvas).m_ARCardQuesScene = s;
        CardTargets();
    }

    /// <summary>The model target with the bin model, its found parent and, under Show3DCamera, its lost parent.</summary>
    static ModelTargetBehaviour ModelTarget(string dataSet, out Camera show3D, out Transform found, out Transform lost, out Transform rubbish)
    {
        GameObject target = Go("ModelTarget");
        ModelTargetBehaviour mt = target.Add<ModelTargetBehaviour>();
        mt.TrackableName = dataSet;
        target.Add<DefaultTrackableEventHandler>();
        found = Go("Rubbish_FoundParent", target).transform;
        GameObject cam = Go("Show3DCamera");
        show3D = cam.Add<Camera>();
        lost = Go("Rubbish_LostParent", cam).transform;
        rubbish = Go("TargetRubbish", found.gameObject).transform;
        return mt;
    }

    static void BuildQuestion()
    {
        GameObject canvas = Ui("UICanvas");
        QuestionScene q = Go("QuestionScene").Add<QuestionScene>();
        // The start button is wired straight to QuestionScene.StarBtn. No other button in this
        // scene gets a listener here.
        Btn("StartBtn", canvas, "开始答题").onClick.AddListener(q.StarBtn);
        q.m_BackBack = Btn("BackBtn", canvas).gameObject;
        q.m_QuestionDesc = Txt("QuestionDesc", canvas);
        q.m_AnswerA_Btn = Btn("A", canvas).gameObject;
        q.m_AnswerB_Btn = Btn("B", canvas).gameObject;
        q.m_AnswerC_Btn = Btn("C", canvas).gameObject;
        q.m_AnswerD_Btn = Btn("D", canvas).gameObject;
        // Each answer's Text is a child of its button and shares the button's name, A to D.
        q.m_AnswerA = Txt("A", q.m_AnswerA_Btn);
        q.m_AnswerB = Txt("B", q.m_AnswerB_Btn);
        q.m_AnswerC = Txt("C", q.m_AnswerC_Btn);
        q.m_AnswerD = Txt("D", q.m_AnswerD_Btn);
        q.m_Time = Txt("Time", canvas);
        q.m_DowmTime = Ui("DownTime", canvas).Add<Image>();
    }
}
