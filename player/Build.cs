// Helpers with which the scene builders make and wire their objects.
using UnityEngine;
using UnityEngine.UI;

static class Build
{
    public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        return Place(new GameObject(name), parent, x, y);
    }

    public static GameObject Ui(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        return Place(new GameObject(name, typeof(RectTransform)), parent, x, y);
    }

    static GameObject Place(GameObject go, GameObject parent, float x, float y)
    {
        if (parent) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static GameObject Hide(GameObject go)
    {
        go.transform.localScale = Vector3.zero;
        return go;
    }

    public static RectTransform Rect(GameObject go) { return (RectTransform)go.transform; }

    public static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Ui(name, parent).Add<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A button; its label, if any, is a Text child of the same name.</summary>
    public static Button Btn(string name, GameObject parent, string label = null)
    {
        GameObject go = Ui(name, parent);
        if (label != null) Txt(name, go, label);
        return go.Add<Button>();
    }

    /// <summary>A toggle; its label, if any, is a Text child of the same name.</summary>
    public static Toggle Tog(string name, GameObject parent, string label = null, ToggleGroup group = null, bool isOn = false)
    {
        Toggle t = Ui(name, parent).Add<Toggle>();
        if (label != null) Txt(name, t.gameObject, label);
        t.isOn = isOn;
        t.group = group;
        return t;
    }

    public static Texture2D Tex(string path) { return Resources.Load<Texture2D>(path); }
}
