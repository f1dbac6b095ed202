using DG.Tweening;
using UnityEngine;

/// <summary>
/// A bin: whether it has been given a type yet, its type, and its animation and marks.
/// </summary>
public class TranshInfo : MonoBehaviour
{
    public bool m_HadSetting;
    public string m_TranshType;
    public GameObject m_Dui;    //对
    public GameObject m_Wrong;  //错

    public void PlayAni()
    {
        GetComponent<Animator>().Play("Open");
    }

    public void PlayDui()
    {
        ShowMark(m_Dui);
    }

    public void PlayWrong()
    {
        ShowMark(m_Wrong);
    }

    // The mark pops up, stays a second, then goes.
    void ShowMark(GameObject mark)
    {
        mark.transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
        {
            mark.transform.DOScale(Vector3.zero, 0.3f).SetDelay(1);
        });
    }
}
