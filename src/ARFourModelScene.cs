/*
 * Runs an AR sorting game on a model target, with four bins and ten garbage items shown both as 3D
 * objects and as UI icons. SetTrash events give each bin a texture, and items stay hidden until
 * all four bins report m_HadSetting. A SelectLevel event starts a round: SetData draws ten
 * distinct records into the items and puts them back at positions recorded in Awake. Each
 * PlayRusult event, which names an item by index, hides that item, marks the next answer slot and
 * counts the result. After ten answers, a perfect round stores three stars for the current level
 * and any other round shows a result panel. RecognizedTarget switches between found and lost
 * views, sharing hadFound, founding and answerCount with the answer handling.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
public class ARFourModelScene : MonoBehaviour {

    public GameObject m_BackBack;
    public Animator mAction;
    private List<GarbageInfoListBean> GarbageBeanList = new List<GarbageInfoListBean>();

    public Material m_Trash_ma1;
    public Material m_Trash_ma2;
    public Material m_Trash_ma3;
    public Material m_Trash_ma4;

    public TranshInfo m_Trash1;
    public TranshInfo m_Trash2;
    public TranshInfo m_Trash3;
    public TranshInfo m_Trash4;

    public GameObject m_AllGarbage;
    public Transform m_SetTrash;
    public Transform m_AnswerTip;

    public ModelTargetBehaviour m_ModelTargetBehaviour;
    public Texture2D m_ModelTargetView;
    public Camera m_Show3DCamera;

    int answerCount;
    int RightCount;
    int WrongCount;
    private Dictionary<int, Vector3> mGarbageOriginList = new Dictionary<int, Vector3>();
    private Dictionary<int, Vector3> mGarbageOriginUIList = new Dictionary<int, Vector3>();

    public List<GameObject> m_Garbagelist;
    public List<GameObject> m_GarbageUIlist;
    public List<Transform> m_AnswerTipList;
    float intervalTime;

    public Transform TargetRubbish;
    public Transform Rubbish_FoundParent;
    public Transform Rubbish_LostParent;
    public RectTransform m_LostTargePanel;
    bool founding = true;
    bool hadFound;

    public CanvasScaler m_CanvasScaler;
    void Awake()
    {
        // Landscape is forced here, and the canvas then matches width below a 2:1 ratio and height
        // above it. For example, 1920x1080 gives 1.78 and sets 0, while 2340x1080 gives 2.17 and
        // sets 1.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if ((float)Screen.width / Screen.height < 2)
        {
            m_CanvasScaler.matchWidthOrHeight = 0;
        }
        else
        {
            m_CanvasScaler.matchWidthOrHeight = 1;
        }

        // Every record is copied into a list so SetData can pick entries by integer index.
        foreach (GarbageInfoListBean item in ExcelParser.DataMgrBase<GarbageInfoListMgr>.instance.idDataDic.Values)
        {
            GarbageBeanList.Add(item);
        }
        // Keys 0 to 9 hold each item's starting position; both item lists need at least ten
        // entries, or indexing throws here.
        for (int i = 0; i < 10; i++)
        {
            mGarbageOriginList.Add(i, m_Garbagelist[i].transform.localPosition);
        }
        for (int i = 0; i < 10; i++)
        {
            mGarbageOriginUIList.Add(i, m_GarbageUIlist[i].transform.localPosition);
        }
        // Bins start invisible and pop in only once the target is found.
        m_Trash1.transform.localScale = Vector3.zero;
        m_Trash2.transform.localScale = Vector3.zero;
        m_Trash3.transform.localScale = Vector3.zero;
        m_Trash4.transform.localScale = Vector3.zero;
        m_SetTrash.gameObject.SetActive(false);
        m_AnswerTip.gameObject.SetActive(false);
        intervalTime = 0;
    }
    void Start()
    {
        hadFound = false;
        founding = true;
        // Bins start with no texture, so none is shown until a SetTrash event assigns one.
        m_Trash_ma1.mainTexture = null;
        m_Trash_ma2.mainTexture = null;
        m_Trash_ma3.mainTexture = null;
        m_Trash_ma4.mainTexture = null;
        TargetRubbish.localScale = Vector3.zero;

        
        EventCenter.AddListener<string>(EventsType.RecognizedTarget, __RecognizedTarget);
        EventCenter.AddListener<string,string>(EventsType.PlayRusult, __PlayRusult);
        EventCenter.AddListener(EventsType.SelectLevel, __SelectLevel);
        EventCenter.AddListener<GameObject, GameObject, Texture2D>(EventsType.SetTrash, __SetTrash);
        EventTriggerListener.Get(m_BackBack).onClick = __ClickBack;

        m_LostTargePanel.anchoredPosition = new Vector2(0, -400);

        if (m_Trash1.m_HadSetting && m_Trash2.m_HadSetting && m_Trash3.m_HadSetting && m_Trash4.m_HadSetting)
        {
            m_AllGarbage.SetActive(true);
        }
        else
        {
            m_AllGarbage.SetActive(false);
        }

        // Re-applies the same width and height rule two seconds after start, using the screen size
        // at that moment.
        StartCoroutine(SetCanvasScaler());

        m_ModelTargetBehaviour.m2DGuideViewImage = m_ModelTargetView;
    }

    /// <summary>
    /// Waits two seconds, then sets the canvas match from the current width-to-height ratio with
    /// the same threshold of 2 used in Awake.
    /// </summary>
    IEnumerator SetCanvasScaler()
    {
        yield return new WaitForSeconds(2);
        if ((float)Screen.width / Screen.height < 2)
        {
            m_CanvasScaler.matchWidthOrHeight = 0;
        }
        else
        {
            m_CanvasScaler.matchWidthOrHeight = 1;
        }
    }

    void Update()
    {
        
    }

 
    /// <summary>
    /// Back does not leave the scene; it reopens the level panel.
    /// </summary>
    void __ClickBack(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        EventCenter.Broadcast<bool>(EventsType.LevelPanel, true);
    }

    void __RecognizedTarget(string targetName)
    {
        // Until the target has been found once, every event first hides all 3D items.
        if (!hadFound)
        {
            for (int i = 0; i < m_Garbagelist.Count; i++)
            {
                m_Garbagelist[i].transform.localScale = Vector3.zero;
            }
        }
     
        if (targetName == "disPlay")
        {
            // Losing the target before all four bins have textures only hides the rubbish model.
            if (!m_Trash1.m_HadSetting || !m_Trash2.m_HadSetting || !m_Trash3.m_HadSetting || !m_Trash4.m_HadSetting)
            {
                TargetRubbish.localScale = Vector3.zero;
                return;
            }
            // A lost event that comes before any found event changes nothing more.
            if (!hadFound)      return;
            founding = false;
            m_ModelTargetBehaviour.GuideViewMode = ModelTargetBehaviour.GuideViewDisplayMode.NoGuideView;
            // Raising this camera's depth to 10 renders its view above the AR camera, and the
            // rubbish is moved under the lost parent with its local transform reset.
            m_Show3DCamera.depth = 10;
            TargetRubbish.SetParent(Rubbish_LostParent);
            TargetRubbish.localScale = Vector3.one;
            TargetRubbish.localPosition = Vector3.zero;
            TargetRubbish.localEulerAngles = Vector3.zero;
            m_AllGarbage.SetActive(false);
            // The lost panel slides up to y = 50, but after more than four answers it is sent to y
            // = 405 instead; founding is always false at this point.
            m_LostTargePanel.DOAnchorPosY( 50, 0.2f, false);
            if (!founding && answerCount >4)
            {
                m_LostTargePanel.DOAnchorPosY(405, 0.2f, false);
            }

           
        }
        else
        {
            // hadFound stays true for the rest of the scene, and a depth of -1 puts the 3D camera
            // back behind the AR view.
            hadFound = true;
            founding = true;
            m_Show3DCamera.depth = -1;
            m_LostTargePanel.DOAnchorPosY( -400, 0.2f, false);
            m_AllGarbage.SetActive(true);
            TargetRubbish.SetParent(Rubbish_FoundParent);
            TargetRubbish.localScale = Vector3.one;
            TargetRubbish.localPosition = Vector3.zero;
            TargetRubbish.localEulerAngles = Vector3.zero;
            // Items stay hidden until every bin has a texture.
            if (!m_Trash1.m_HadSetting || !m_Trash2.m_HadSetting || !m_Trash3.m_HadSetting || !m_Trash4.m_HadSetting)
            {
                for (int i = 0; i < m_Garbagelist.Count; i++)
                {
                    m_Garbagelist[i].transform.localScale = Vector3.zero;
                }
                   
            }
            // Bins pop to scale 14 one after another, starting at 0, 0.3, 0.6 and 0.9 s. The last
            // one finishes at about 1.2 s and then shows the bin setter and answer tips.
            m_Trash1.transform.DOScale(Vector3.one * 14, 0.3f).SetEase(Ease.OutElastic);
            m_Trash2.transform.DOScale(Vector3.one * 14, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.3f);
            m_Trash3.transform.DOScale(Vector3.one * 14, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.6f);
            m_Trash4.transform.DOScale(Vector3.one * 14, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.9f).OnComplete(() =>
            {
                m_SetTrash.gameObject.SetActive(true);
                m_AnswerTip.gameObject.SetActive(true);
                // While any bin lacks a texture, a tip panel asks the player to drag the icons
                // onto the bins.
                if (!m_Trash1.m_HadSetting || !m_Trash2.m_HadSetting || !m_Trash3.m_HadSetting || !m_Trash4.m_HadSetting)
                {
                    var tip = "请把下列图标拖动到对应的垃圾桶";
                    EventCenter.Broadcast<Action, Action, string, string, string>(EventsType.ShowTipPanel, null, null, tip, "确定","提示");
                }
            });
        }
    }
    void __PlayRusult(string result,string objName)
    {
        // objName must be a digit string that indexes both item lists, such as "3"; int.Parse
        // throws on anything else.
        int index = int.Parse(objName);
        m_Garbagelist[index].transform.localScale = Vector3.zero;
        m_GarbageUIlist[index].transform.localScale = Vector2.zero;
        // A result other than "right" or "wrong" still uses up an answer slot, but marks nothing.
        if (result == "right")
        {
            m_AnswerTipList[answerCount].Find("Right_tip").gameObject.SetActive(true);
            m_AnswerTipList[answerCount].Find("wrong_Tip").gameObject.SetActive(false);
            RightCount++;
            EventCenter.Broadcast<string>(EventsType.PlayAudio, "right");
        }
        else if (result == "wrong")
        {
            m_AnswerTipList[answerCount].Find("Right_tip").gameObject.SetActive(false);
            m_AnswerTipList[answerCount].Find("wrong_Tip").gameObject.SetActive(true);
            WrongCount++;
            EventCenter.Broadcast<string>(EventsType.PlayAudio, "wrong");
        }
        answerCount++;
        // The end-of-round check runs only on the answer that brings the count to exactly 10.
        if (answerCount == 10)
        {
            if(RightCount == 10)
            {
                // Three stars are stored under "LV" plus the level number: level 2 writes 3 to the
                // key "LV2".
                int level = PlayerPrefs.GetInt("currentLV");
                PlayerPrefs.SetInt("LV" + level, 3);
                EventCenter.Broadcast<int>(EventsType.InitLvStar, level);
                EventCenter.Broadcast<bool>(EventsType.WishWellPanel, true);
            }
            else
            {
                EventCenter.Broadcast<int, int>(EventsType.ShowResultPanel, RightCount, WrongCount);
            }
        }

        // When the target is lost and more than four answers are in, the lost panel moves to y =
        // 405.
        if (!founding && answerCount>4) { 
            m_LostTargePanel.DOAnchorPosY(405, 0.2f, false);
        }
    }
    /// <summary>
    /// Bins are told apart by object name. The matching bin's material gets the dragged texture,
    /// and the dragged UI icon is hidden.
    /// </summary>
    void __SetTrash(GameObject UIObj,GameObject trash, Texture2D tex)
    {
        // The stagger restarts at 0, so ten items grow at delays of 0, 0.2 and so on up to 1.8 s.
        intervalTime = 0;
        if (trash.name == "lajitong1")
        {
            UIObj.SetActive(false);
            m_Trash_ma1.mainTexture = tex;
        }
        else if (trash.name == "lajitong2")
        {
            UIObj.SetActive(false);
            m_Trash_ma2.mainTexture = tex;
        }
        else if (trash.name == "lajitong3")
        {
            UIObj.SetActive(false);
            m_Trash_ma3.mainTexture = tex;
        }
        else if (trash.name == "lajitong4")
        {
            UIObj.SetActive(false);
            m_Trash_ma4.mainTexture = tex;
        }

        // Each bin's m_HadSetting flag decides whether the items appear or stay hidden.
        if (m_Trash1.m_HadSetting && m_Trash2.m_HadSetting && m_Trash3.m_HadSetting && m_Trash4.m_HadSetting)
        {
            m_AllGarbage.SetActive(true);
            for (int i = 0; i < m_Garbagelist.Count; i++)
            {
                m_Garbagelist[i].transform.DOScale(Vector3.one * 14, 0.5f).SetDelay(intervalTime);
                intervalTime += 0.2f;
            }
               
        }
        else
        {
            for (int i = 0; i < m_Garbagelist.Count; i++)
            {
                m_Garbagelist[i].transform.localScale = Vector3.zero;
            }
               
        }
           
    }
    /// <summary>
    /// Starts a round: it fills the items, closes the level panel, then regrows every item from
    /// zero to scale 13, 0.2 s apart.
    /// </summary>
    void __SelectLevel()
    {
        intervalTime = 0;
        SetData();
        EventCenter.Broadcast<bool>(EventsType.LevelPanel, false);
        for (int i = 0; i < m_Garbagelist.Count; i++)
        {
            m_Garbagelist[i].transform.localScale = Vector3.zero;
        }
        for (int i = 0; i < m_Garbagelist.Count; i++)
        {
            m_Garbagelist[i].transform.DOScale(Vector3.one * 13, 0.3f).SetDelay(intervalTime);
            intervalTime += 0.2f;
        }
    }

    void SetData()
    {
        answerCount = 0;
        RightCount = 0;
        WrongCount = 0;
        List<int> randomIndex = new List<int>();
        // Random draws repeat until ten distinct indices in 0 to 199 are held; duplicates are
        // skipped. GarbageBeanList needs at least 200 records, or indexing throws.
        while (randomIndex.Count < 10)
        {
            int ran = UnityEngine.Random.Range(0, 200);
            if (!randomIndex.Contains(ran))
            {
                randomIndex.Add(ran);
            }
        }
        for (int i = 0; i < 10; i++)
        {
            // Both marks in every answer slot are cleared before the new items are filled.
            m_AnswerTipList[i].Find("Right_tip").gameObject.SetActive(false);
            m_AnswerTipList[i].Find("wrong_Tip").gameObject.SetActive(false);
            int index = randomIndex[i];
            InitGarbage(i, GarbageBeanList[index]);
        }
        // If the target is lost after having been found, the panel is snapped down to y = -400 and
        // slid back to y = 50 so it shows again.
        if(hadFound && !founding)
        {
            m_LostTargePanel.DOAnchorPosY(-400, 0, false);
            m_LostTargePanel.DOAnchorPosY(50, 0.2f, false);
        }
    }
    /// <summary>
    /// Gives the 3D item and the UI icon at the same index one record's name, type and picture, and
    /// puts both back at their recorded starting positions.
    /// </summary>
    private void InitGarbage(int index,GarbageInfoListBean bean)
    {
        Texture2D GarbageTex = Resources.Load<Texture2D>("ARGarbage/" + bean.NameEN);
        m_Garbagelist[index].GetComponent<GarbageItemInfo>().InitGarbageInfo(bean.NameCH, bean.GarbageType, GarbageTex);
        m_Garbagelist[index].transform.localPosition = mGarbageOriginList[index];

        m_GarbageUIlist[index].GetComponent<GarbageUIItemInfo>().InitGarbageInfo(bean.NameCH, bean.GarbageType, GarbageTex);
        m_GarbageUIlist[index].transform.localPosition = mGarbageOriginUIList[index];
    }

    void OnDestroy()
    {
        // Each removal uses the same type parameters as its AddListener call in Start.
        EventCenter.RemoveListener<string,string>(EventsType.PlayRusult, __PlayRusult);
        EventCenter.RemoveListener<string>(EventsType.RecognizedTarget, __RecognizedTarget);
        EventCenter.RemoveListener<GameObject, GameObject, Texture2D>(EventsType.SetTrash, __SetTrash);
        EventCenter.RemoveListener(EventsType.SelectLevel, __SelectLevel);
    }
}
