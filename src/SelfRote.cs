/*
 * Spins its object about a world axis every frame by speed times 0.3 degrees, unless the static
 * IsRun flag, shared by all instances, is false.
 */
using UnityEngine;

public class SelfRote : MonoBehaviour
{
    public float speed = 1;
    private Transform target;

    public bool roteZ;

    public bool roteY;

    public bool roteX;

    public static bool IsRun = true;
    void Start()
    {
        target = transform;
    }

    // 每帧旋转物体
    void Update()
    {
        if (target == null)
        {
            return;
        }
        if (IsRun == false)
        {
            return;
        }
        // roteY wins over roteX, and with neither set the object turns about world Z.
        if (roteY)
        {
            target.Rotate(Vector3.up * speed * 0.3f, Space.World);

        }
        else if (roteX)
        {
            target.Rotate(Vector3.left * speed * 0.3f, Space.World);
        }
        else
        {
            target.Rotate(Vector3.forward * speed * 0.3f, Space.World);
        }
    }
}
