using UnityEngine;

/// <summary>
/// A bin of the card quiz: tapping it makes it the quiz's bin, broadcasting its type and Animator.
/// </summary>
public class ChoiceTheTrash : MonoBehaviour
{
    public string m_TrashType;

    void Update()
    {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform == transform)
            {
                EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
                EventCenter.Broadcast<string, Animator>(EventsType.SetTrash, m_TrashType, GetComponent<Animator>());
            }
        }
    }
}
