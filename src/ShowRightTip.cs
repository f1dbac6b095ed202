/*
 * After a wrong drop, shows which of four bins the garbage belonged to. On the ShowRightTip event
 * it activates m_WallPanel and finds the first bin whose m_TranshType equals the received type. It
 * then pops that bin's tip to full size, shrinks it, and hides the wall panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ShowRightTip : MonoBehaviour
{
    public TranshInfo m_TranshInfo1, m_TranshInfo2, m_TranshInfo3, m_TranshInfo4;
    public Transform m_TranshRightTip1, m_TranshRightTip2, m_TranshRightTip3, m_TranshRightTip4;
    public GameObject m_WallPanel;
    // Use this for initialization
    void Start()
    {
        EventCenter.AddListener<string>(EventsType.ShowRightTip, __ShowRightTip);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void __ShowRightTip(string garbageType)
    {
        // Activated before matching, so a type that matches none of the four bins leaves it active
        // with no tip playing.
        m_WallPanel.SetActive(true);
        // Each tip grows in 0.1 s, waits 1 s, and shrinks in 0.1 s; only then is the wall panel
        // hidden, about 1.2 s in all.
        if (garbageType == m_TranshInfo1.m_TranshType)
        {
            m_TranshRightTip1.DOScale(Vector3.one, 0.1f).OnComplete(() =>
            {
                m_TranshRightTip1.DOScale(Vector2.zero, 0.1f).SetDelay(1).OnComplete(() =>
          {
              m_WallPanel.SetActive(false);
          });
            });
        }
        else if (garbageType == m_TranshInfo2.m_TranshType)
        {
            m_TranshRightTip2.DOScale(Vector3.one, 0.1f).OnComplete(() =>
            {
                m_TranshRightTip2.DOScale(Vector2.zero, 0.1f).SetDelay(1).OnComplete(() =>
                {
                    m_WallPanel.SetActive(false);
                }
                );
            });
        }
        else if (garbageType == m_TranshInfo3.m_TranshType)
        {
            m_TranshRightTip3.DOScale(Vector3.one, 0.1f).OnComplete(() =>
            {
                m_TranshRightTip3.DOScale(Vector2.zero, 0.1f).SetDelay(1).OnComplete(() =>
          {
              m_WallPanel.SetActive(false);
          });
            });
        }
        else if (garbageType == m_TranshInfo4.m_TranshType)
        {
            m_TranshRightTip4.DOScale(Vector3.one, 0.1f).OnComplete(() =>
            {
                m_TranshRightTip4.DOScale(Vector2.zero, 0.1f).SetDelay(1).OnComplete(() =>
          {
              m_WallPanel.SetActive(false);
          });
            });
        }
    }

    void OnDestroy()
    {
        // Removes the Start subscription so broadcasts stop reaching this destroyed object.
        EventCenter.RemoveListener<string>(EventsType.ShowRightTip, __ShowRightTip);
    }
}
