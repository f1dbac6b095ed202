using UnityEngine;

/// <summary>
/// The point on screen where a card dropped on this bin flies in.
/// </summary>
public class SetEnterPosition : MonoBehaviour
{
    public Transform UI;
}
