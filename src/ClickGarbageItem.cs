using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI variant of an item: clicking moves it into the bin and reports the pick only after it
/// arrives.
/// </summary>
public class ClickGarbageItem : MonoBehaviour
{
    private Button m_button;

    /// <summary>
    /// 进入垃圾桶的目标地点
    /// </summary>
    public Transform m_Enter;

    /// <summary>
    /// 左侧的墙壁，防止出界
    /// </summary>
    public GameObject m_wall;

    // Start is called before the first frame update
    void Start()
    {
        //初始化UI，进行监听
        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(__ClickButton);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void __ClickButton()
    {

        // The wall is switched on during the flight. AROneModelScene switches it off again when a
        // lost-target round is refilled. The button takes no click until the item has shrunk away.
        m_wall.SetActive(true);
        m_button.interactable = false;
        transform.DOMove(m_Enter.position, 0.5f).OnComplete(() =>
        {
            
            //开启动画播放结束,缩小物体
            transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => m_button.interactable = true);
            //播放结果
            EventCenter.Broadcast(EventsType.PlayRusult, gameObject.name);
        });
    }
}
