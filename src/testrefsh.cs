using UnityEngine;


public class testrefsh : MonoBehaviour
{
    public UI_Control_ScrollFlow _ScrollFlow;
    // Start is called before the first frame update
    void Start()
    {
        // Refresh runs once at startup so the scroll list is built.
        _ScrollFlow.Refresh();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
