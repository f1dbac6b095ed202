/*
 * Runs a sorting quiz against one bin type, which is replaced along with its Animator whenever a
 * SetTrash event arrives. Each recognized card is looked up, and its icon drops into the bin while
 * the bin's Open and Close animations play. The card scores as right when its GarbageType equals
 * garbageType. A right or wrong mark and a sound follow each answer. When right plus wrong reaches
 * 30, a result panel is broadcast. Bin material textures are chosen from the stored "VersionPanel"
 * preference.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
public class ARCardQuesScene : MonoBehaviour {

    public string garbageType="dry";
    public GameObject m_BackBack;
    public Animator mAction;
    public GameObject dui;
    public GameObject cuo;
    public RectTransform m_GarbageIconParent;
    public RawImage m_GarbageIcon;

    private string OldTargetName = "";
    private int rightScore;
    private int wrongScore;
    public Text m_rightScore;
    public Text m_wrongScore;

    public Texture2D tex_dry_native;
    public Texture2D tex_dry_Shanghai;
    public Texture2D tex_Wet_native;
    public Texture2D tex_Wet_ShangHai;

    public Material mat_dry;
    public Material mart_Wet;
    void Start () {
        // The same aspect test as the other AR scenes, but a narrow screen blends width and height
        // at 0.75 instead of matching fully to height.
        if ((float)Screen.height / Screen.width < 1.6)
        {
            GameObject.Find("UICanvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 0.75f;
        }
        EventCenter.AddListener<string>(EventsType.RecognizedTarget, __RecognizedTarget);
        EventCenter.AddListener<string, Animator>(EventsType.SetTrash, __SetTrash);
        EventTriggerListener.Get(m_BackBack).onClick = __ClickBack;
        SwitchTrash();
        // The right and wrong marks start at scale zero and grow only after an answer.
        dui.transform.localScale = Vector2.zero;
        cuo.transform.localScale = Vector2.zero;

        // Any other value, including an unset key, for which GetString returns an empty string,
        // selects the Shanghai textures.
        if(PlayerPrefs.GetString("VersionPanel")== "TheNational")
        {
            mat_dry.mainTexture = tex_dry_native;
            mart_Wet.mainTexture = tex_Wet_native;
        }
        else
        {
            mat_dry.mainTexture = tex_dry_Shanghai;
            mart_Wet.mainTexture = tex_Wet_ShangHai;
        }
    }
    void Update() 
    {
       
    }

    /// <summary>
    /// Resets both scores and their labels to 0.
    /// </summary>
    public void InitData()
    {
        wrongScore = 0;
        rightScore = 0;
        m_rightScore.text = rightScore.ToString();
        m_wrongScore.text = wrongScore.ToString();
    }
    void __ClickBack(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SceneManager.LoadSceneAsync("MainMenu");
    }

    void __RecognizedTarget(string targetName)
    {
        // The "disPlay" name shrinks both marks and hides the icon without touching scores or
        // OldTargetName.
        if (targetName == "disPlay")
        {
            dui.transform.DOScale(Vector3.zero,0.2f);
            cuo.transform.DOScale(Vector3.zero,0.2f);
            m_GarbageIconParent.localScale = Vector3.zero;
            return;
        }
        // The icon is put back at full scale and at y = -90 on every recognition, so each answer
        // replays the drop from the same start.
        m_GarbageIconParent.localScale = Vector3.one;
        m_GarbageIconParent.anchoredPosition = new Vector3(0, -90, 0);
        bool isRight = false;
        GarbageInfoListBean dataById = ExcelParser.DataMgrBase<GarbageInfoListMgr>.instance.GetDataById(targetName);
        Texture2D GarbageTex = Resources.Load<Texture2D>("ARGarbage/" + dataById.NameEN);
        m_GarbageIcon.texture = GarbageTex;
        mAction.Play("Open");
        // The bin opens at once; after a 1 s delay the icon slides to y = -600 over 0.5 s, and the
        // bin closes at about 1.5 s.
        m_GarbageIconParent.DOAnchorPosY(-600, 0.5f, false).SetDelay(1).OnComplete(()=> {
            
            mAction.Play("Close");
        });

        if (dataById.GarbageType == garbageType)
        {
            // Only a change of target scores again: A, A, B counts two answers, while A, B, A
            // counts three. The label is refreshed either way.
            if (OldTargetName != targetName)
            {
                rightScore++;
            }
            m_rightScore.text = rightScore + "";
            isRight = true;
        }
        else
        {
            isRight = false;
            if (OldTargetName != targetName)
            {
                wrongScore++;
            }
            m_wrongScore.text = wrongScore + "";
        }
        OldTargetName = targetName;
        if (isRight)
        {
            EventCenter.Broadcast<string>(EventsType.PlayAudio, "right");
            dui.transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
            {

            });
        }
        else
        {
            EventCenter.Broadcast<string>(EventsType.PlayAudio, "wrong");
            cuo.transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
            {
                
            });
        }
        // Equality fires only on the answer that brings the total to exactly 30; within this class
        // only InitData lowers the counts.
        if(rightScore+wrongScore== 30)
        {
            EventCenter.Broadcast<int,int>(EventsType.ShowResultPanel,rightScore, wrongScore);
            
        }
    }
    void __SetTrash(string transhName, Animator ani)
    {
        // Later recognitions are judged against this bin's type and animate this Animator.
        mAction = ani;
        garbageType = transhName;
    }
    void SwitchTrash()
    {
    }
    void OnDestroy()
    {
        EventCenter.RemoveListener<string, Animator>(EventsType.SetTrash, __SetTrash);
        EventCenter.RemoveListener<string>(EventsType.RecognizedTarget, __RecognizedTarget);
    }
}
