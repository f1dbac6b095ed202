/*
 * Result panel that listens for ShowResultPanel, fills in the right and wrong counts, and scales
 * itself open with DOTween. Its close button plays a click sound, shrinks the panel to zero and
 * calls InitData on whichever scene references are set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShowOneModelResultPanel : MonoBehaviour
{
    public Button m_CloseBtn;
    //答题结果
    public Text m_WrongResult;
    public Text m_RightResult;

    public AROneModelScene m_AROneModelScene;
    public ARCardQuesScene m_ARCardQuesScene;

    void Start()
    {
        m_CloseBtn.onClick.AddListener(__CloseBtn);
        // The matching RemoveListener in OnDestroy uses the same int, int signature and handler.
        EventCenter.AddListener<int, int>(EventsType.ShowResultPanel, __ShowResultPanel);
    }
    void Update()
    {
    }

    // 展示结果面板
    void __ShowResultPanel(int rightCount, int wrongNum)
    {
        //获得分数
        m_RightResult.text = "答对：" + rightCount;
        m_WrongResult.text = "答错：" + wrongNum;

        transform.DOScale(Vector3.one, 0.2f);
    }

    //关闭按钮
    void __CloseBtn()
    {
        EventCenter.Broadcast(EventsType.PlayAudio, "click");
        transform.DOScale(Vector3.zero, 0.1f);

        if (m_AROneModelScene != null)
        {
            m_AROneModelScene.InitData();
        }
        if (m_ARCardQuesScene != null)
        {
            m_ARCardQuesScene.InitData();
        }
    }


    void OnDestroy()
    {
        EventCenter.RemoveListener<int, int>(EventsType.ShowResultPanel, __ShowResultPanel);
    }
}
