/*
 * Shows one 3D garbage item: its label, its sorting type and its picture. Awake finds the child
 * TextMesh and the child renderer's material, so InitGarbageInfo needs Awake to have run first.
 * InitGarbageInfo fills these and resets the item's rotation and its scale to 13.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GarbageItemInfo : MonoBehaviour {

    TextMesh m_GarbageName;
    Material m_Material;
    public GarbageInfoListBean bean;
    public string garbageType;
    void Awake()
    {
        m_GarbageName = transform.Find("GabageName").GetComponent<TextMesh>();
        // Renderer.material returns this renderer's own material instance, so setting its texture
        // changes only this item.
        m_Material = transform.Find("tietupian").GetComponent<MeshRenderer>().material;
    }

    void Start()
    {
     
    }

    void Update()
    {
       
	}

    public void InitGarbageInfo(string GarbageName,string Type, Texture2D tex)
    { 
        m_GarbageName.text = GarbageName;
        garbageType = Type;
        m_Material.mainTexture = tex;
        // The label and the item both get a fixed rotation, so the item faces the same way after
        // each refill.
        m_GarbageName.transform.localEulerAngles = new Vector3(-90, -180, 0);
        transform.localEulerAngles = new Vector3(-90, 180, 0);
        transform.localScale = Vector3.one * 13;
    }
}
