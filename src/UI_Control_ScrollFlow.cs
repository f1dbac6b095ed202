using UnityEngine;

/// <summary>
/// A scrolling row of items: Refresh lays the child items out in child order, a spacing apart.
/// </summary>
public class UI_Control_ScrollFlow : MonoBehaviour
{
    public float m_Spacing = 300;

    public void Refresh()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = new Vector3(i * m_Spacing, 0, 0);
        }
    }
}
