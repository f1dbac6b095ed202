/*
 * Lets a garbage card be dragged over the UI and dropped onto a 3D bin. OnBeginDrag records the
 * parent and stops the card catching raycasts, and OnDrag keeps the card under the pointer.
 * OnEndDrag raycasts from Show3DCamera at the released touch, then snaps the card back into the
 * recorded parent. Dropping on an object tagged Trashcan compares that bin's type with garbageType
 * and broadcasts a right or wrong result with the card's name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class GarbageUIItemInfo : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Text m_GarbageName;
    RawImage m_Icon; //图片

    public GarbageInfoListBean bean;
    public string garbageType;
    Transform myParent;
    Image cg;
    RectTransform rt;
    Vector3 newPosition;
    GraphicRaycaster m_CanvasUI;
    EventSystem eventSystem;
    Transform oldParent;
    Transform hitModel;
    Camera Show3DCamera;


    void Awake()
    {
        // Awake looks these up by child path and by scene object name; if a scene name is missing,
        // GameObject.Find returns null and the chained GetComponent call throws.
        m_GarbageName = transform.Find("garbageIcon/Image/Text").GetComponent<Text>();
        m_Icon = transform.Find("garbageIcon").GetComponent<RawImage>();
        Show3DCamera = GameObject.Find("Show3DCamera").GetComponent<Camera>();
        cg = GetComponent<Image>();
        rt = GetComponent<RectTransform>();
        m_CanvasUI = GameObject.Find("UICanvas").GetComponent<GraphicRaycaster>();
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        oldParent = gameObject.transform.parent;
    }

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Restores full scale, since a finished drop tweens the card down to zero.
    /// </summary>
    public void InitGarbageInfo(string GarbageName, string Type, Texture2D tex)
    {

        m_GarbageName.text = GarbageName;
        garbageType = Type;
        m_Icon.texture = tex;
        transform.localScale = Vector3.one;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        myParent = transform.parent;
        // With raycastTarget off, pointer raycasts during the drag reach whatever lies under the
        // card; CheckSecondUI turns it back on.
        cg.raycastTarget = false;
    }


    public void OnDrag(PointerEventData eventData)
    {
        // Projects the mouse position onto the plane of this RectTransform, using the camera the
        // pointer entered with.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(
rt,
Input.mousePosition,
eventData.enterEventCamera,
out newPosition
);
        transform.position = newPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        CheckCollider();
        CheckSecondUI(Input.mousePosition);

    }

    public bool CheckSecondUI(Vector2 pos)
    {
        // Puts the card back at the origin of the parent recorded in OnBeginDrag, and the method
        // always returns false.
        transform.SetParent(myParent);
        transform.localPosition = Vector3.zero;
        Debug.Log("没有UI");
        cg.raycastTarget = true;//拖拽结束把射线打开。
        return false;
    }

    void CheckCollider()
    {
        // Only a single touch whose phase is Ended is tested, so a plain mouse release never
        // reaches PlayAni.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Ray ray = Show3DCamera.ScreenPointToRay(Input.GetTouch(0).position);
                PlayAni(ray);
            }
        }
    }
    void PlayAni(Ray ray)
    {
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            hitModel = hit.transform;
            Debug.Log(hitModel.name);
            if (hitModel.tag == "Trashcan")
            {
                TranshInfo info = hit.transform.GetComponent<TranshInfo>();
                // Matching is an exact string compare between the bin's type and the type given in
                // InitGarbageInfo.
                if (info.m_TranshType == garbageType)
                {

                    // Both branches fly the card to the bin's SetEnterPosition.UI point in 0.3 s,
                    // then shrink it to zero in another 0.3 s.
                    transform.DOMove(hit.transform.GetComponent<SetEnterPosition>().UI.position, 0.3f).OnComplete(() =>
                    {
                        transform.DOScale(Vector2.zero, 0.3f);
                    });
                    info.PlayAni();
                    info.PlayDui();
                    EventCenter.Broadcast<string, string>(EventsType.PlayRusult, "right", gameObject.name);
                }
                else
                {
                    transform.DOMove(hit.transform.GetComponent<SetEnterPosition>().UI.position, 0.3f).OnComplete(() =>
                    {
                        transform.DOScale(Vector2.zero, 0.3f);
                    });
                    // ShowRightTip listens for this event and highlights the bin that matches
                    // garbageType.
                    EventCenter.Broadcast<string>(EventsType.ShowRightTip, garbageType);
                    EventCenter.Broadcast<string, string>(EventsType.PlayRusult, "wrong", gameObject.name);
                    info.PlayWrong();

                }
            }
        }
    }
}
