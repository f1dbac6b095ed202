/*
 * Picks 3D garbage cards by mouse click or single touch, raycasting from the main camera and
 * reacting only to objects tagged "card". A hit broadcasts PlayRusult with the card's name, turns
 * it face up, flies it to m_GarbageEnter and shrinks it. Every card collider stays disabled until
 * the move, shrink and a one-second wait finish, about 1.8 seconds, so no second card can be
 * picked meanwhile.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceTheGarbage : MonoBehaviour
{
    public Transform m_GarbageEnter;

    public List<BoxCollider> m_GarbageList;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0))
        {
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit))
            {
                if(hit.transform.tag=="card")
                {
                    TransformGarbage(hit.transform);
                }
            }
        }
        // Only the start of a single-finger touch counts, so multi-touch gestures pick nothing.
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit))
            {
                if (hit.transform.tag == "card")
                {
                    TransformGarbage(hit.transform);
                }
            }
        }
    }

    void TransformGarbage(Transform garbage)
    {
        // The result is sent before the animation, so scoring does not wait for the flight.
        EventCenter.Broadcast(EventsType.PlayRusult, garbage.name);
        //正方向翻转
        garbage.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
        garbage.Find("GarbageName").DOLocalRotate(new Vector3(0, 180, 0), 0.5f, RotateMode.Fast);
        //取消所有碰撞器
        for (int i = 0; i < m_GarbageList.Count; i++)
        {
            m_GarbageList[i].enabled = false;
        }
            garbage.DOMove(m_GarbageEnter.position, 0.5f).OnComplete(() =>
            {
                garbage.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
                {
                    // A zero-length tween used only as a one-second delay before colliders turn
                    // back on.
                    garbage.DOScale(Vector3.zero, 0f).SetDelay(1f).OnComplete(() =>
                    {
                        for (int i = 0; i < m_GarbageList.Count; i++)
                        {
                            m_GarbageList[i].enabled = true;
                        }
                    });
                });
            });
    }
}
