using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A bin label of the level game. Dropped on a bin (a touch ray through Show3DCamera hitting a
/// "Trashcan"), it gives that bin its type and broadcasts SetTrash with the label, the bin and the
/// label's texture; dropped elsewhere it goes back.
/// </summary>
public class TrashLabelItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public string m_TranshType;
    Vector3 m_StartPosition;
    Camera Show3DCamera;

    void Awake()
    {
        Show3DCamera = GameObject.Find("Show3DCamera").GetComponent<Camera>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_StartPosition = transform.localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.localPosition = m_StartPosition;
        RaycastHit hit;
        if (Input.touchCount == 1 && Physics.Raycast(Show3DCamera.ScreenPointToRay(Input.GetTouch(0).position), out hit))
        {
            if (hit.transform.tag == "Trashcan")
            {
                TranshInfo info = hit.transform.GetComponent<TranshInfo>();
                info.m_HadSetting = true;
                info.m_TranshType = m_TranshType;
                EventCenter.Broadcast<GameObject, GameObject, Texture2D>(EventsType.SetTrash, gameObject, hit.transform.gameObject, (Texture2D)GetComponent<RawImage>().texture);
            }
        }
    }
}
